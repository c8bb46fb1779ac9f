using UnityEngine;

public class HomeSceneController : MonoBehaviour {

	public float extratimetowait = 4;
	
	float waitstart;
	bool iswaiting = false;
	// Use this for initialization
	void Awake () {
		waitstart = Time.time;
 	}
	
	// extratimetowait after the wait has started, the game goes on to the phone scene.
	void Update () {
		if (iswaiting && Time.time - waitstart >= extratimetowait)
			goToLastScene();
	}
	
	/// <summary>
	/// Only the first call starts the wait timer; later calls are ignored.
	/// </summary>
	public void startWait(){
		if (!iswaiting)
			iswaiting = true;
		else
			return;
		
		waitstart = Time.time;
	}
	
	void goToLastScene(){
		Application.LoadLevel(Scenes.PhonecallSceneName);
	}
	
}
