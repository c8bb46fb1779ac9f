/*
 * Runs the phone call scene. Start begins a 10 s timer, reseeds the game through GameMgr, sets the
 * ambient volume and poses the helicopter. The scene animation plays once the device stops moving;
 * when the timer ends, the clouds fade for 1.5 s and then the main menu loads.
 */
using UnityEngine;
using System.Collections;

public partial class PhonecallSceneController : MonoBehaviour {
	
	Helicopter copter;
	
	void Start () {		
		StartCoroutine(WaitTimeAndLoadNextScene());
		
		GameMgr.reSeedGame();
		
		
		GameObject.Find ("ground_cloud_cast_shadow").audio.volume = new GameMgr.FaderAudioVariant().getValue();
		
		GameObject[] gobjs = FindObjectsOfType(typeof(GameObject)) as GameObject[];
		foreach(GameObject gobj in gobjs){
			if (gobj.name == "heliContainer"){
				copter = gobj.GetComponent(typeof(Helicopter)) as Helicopter;
				// Every object with this name gets the same fixed pose.
				gobj.transform.rotation = Quaternion.Euler(-30.401f, 110f,47.814f);
				gobj.transform.position = new Vector3(5, 1.41f, 2.6f);
			}
		}
		
		
	}
	
	/// <summary>
	/// MotionDetector sends this by SendMessage once acceleration settles, so it must sit on the
	/// same GameObject.
	/// </summary>
	void OnStoppedMoving() {
		Debug.Log("Stopped booping!");
		PlaySceneAnimation();
	}
	
	void PlaySceneAnimation() {
		animation.Play();
	}

	void StopMusic() {
		GameObject masterAudio = GameObject.Find("MasterAudio");
		Destroy(masterAudio);
	}
	
	void HideHelicopterIfPresentInScene() {
		GameObject helicopter = GameObject.Find("heli_container");
		if(helicopter) {
			helicopter.SetActive(false);
		}
	}
	
	void NotifyAndLoadLevel(string levelName) {
		Debug.Log("Time's up! I'll need this seat");
		Clouds.FadeOut(1.5f);
		StartCoroutine (WaitforEffect(levelName));
	}
	
	// After the call, the game goes on to the main menu, the scene after this one in GameMgr's order.
	IEnumerator WaitTimeAndLoadNextScene() {
		yield return new WaitForSeconds(10.0f);
		NotifyAndLoadLevel(Scenes.MainMenuSceneName);
	}
	
	// The level loads once the clouds' 1.5 s fade has ended.
	IEnumerator WaitforEffect(string levelName) {
		yield return new WaitForSeconds(1.5f);
		Application.LoadLevel(levelName);
	}
}
