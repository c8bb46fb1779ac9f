using UnityEngine;

public class AnimWait : MonoBehaviour {
	public float waittime;
	
	Animation anim;
	int playcount;
	bool animEnded;
	float animendtime;
	bool isDone;
	
	HomeSceneController ctl;
	// Use this for initialization
	void Start () {		
		playcount = 0;
		// A waittime of 0 or less counts as already done.
		if (waittime <= 0) isDone = true;
		else isDone = false;		
		anim = this.animation;
		anim.Stop();
		
		GameObject o = GameObject.FindWithTag("GameController");
		ctl  = o.transform.GetComponent("HomeSceneController") as HomeSceneController;
		
	}
	// Update is called once per frame
	void Update () {
		// The animation has ended once it has played and stopped.
		if (anim.isPlaying) playcount++;
		else if (playcount > 0) animEnded = true;
		
		if (!animEnded && !isDone)
			return;
		else{
			if (!isDone){
				animendtime = Time.time;
				isDone = true;
			}else{
				if (Time.time-animendtime >= waittime){					
					
					// Once waittime has passed after the animation end, the home controller is
					// asked to start its wait.
					ctl.gameObject.SendMessage("startWait");
					animEnded = false;					
				}
			}
		}
	}
	
}
