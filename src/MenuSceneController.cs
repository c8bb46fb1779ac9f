/*
 * Runs the main menu. Start lowers the MusicObject's volume and lays out the buttons from the
 * screen size. OnGUI draws the big texture, loads the airborne scene from the play button and
 * opens the web addresses held in the two URL fields from the other buttons.
 */
using UnityEngine;

/// <summary>
/// RequireComponent makes Unity add an AudioSource whenever this component is added.
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class MenuSceneController : MonoBehaviour {
	Rect playBtnRect;
	Rect draleTraBtnRect;
	Rect parentBtnRect;
	Rect bigTextureRect;
	
	public string draleTraWebUrl = "http://www.publisher.example";
	public string telvelixParentsWebUrl = "http://www.publisher.example/parents";
	
	public GUISkin guiskin;

	public Texture2D BigTexture;

	public AudioClip playButtonSound;
	public AudioClip otherButtonSound;
	
	AudioSource asrc;

	GameObject musicObject;

	// Use this for initialization
	void Start () {
		musicObject = GameObject.Find("MusicObject");
		musicObject.audio.volume = 0.2f;
		
		asrc = (AudioSource) this.GetComponent(typeof(AudioSource));

		BuildCoords();
	}
	
	void BuildCoords(){
		playBtnRect     = new Rect(Screen.width*.7f,Screen.height*.62f,Screen.width*.33f,Screen.height*.16f);
		draleTraBtnRect = new Rect(Screen.width*.7f,Screen.height*.22f,Screen.width*.33f,Screen.height*.25f);
		parentBtnRect   = new Rect(Screen.width*.0f,Screen.height*.22f,Screen.width*.33f,Screen.height*.25f);
		// For example, a 400 px texture places this rect at x 250; it is half the screen wide less
		// 10, with 10 px margins at top and bottom.
		bigTextureRect  = new Rect(BigTexture.width*.5f +50 ,10,Screen.width/2 -10,Screen.height-20);
	}
	
	void OnGUI() {
		GUI.skin = guiskin;
		
		GUI.DrawTexture(bigTextureRect, BigTexture);
		
		// The chain stops at the first pressed button, so later buttons are not drawn in that
		// pass.
		if (GUI.Button(playBtnRect, "")) {
			Application.LoadLevel(Scenes.AirbornSceneName);	
		} else if (GUI.Button(draleTraBtnRect, "", "draletra-btn")) {
			Application.OpenURL(draleTraWebUrl);
		} else if (GUI.Button(parentBtnRect, "", "tocaparent-btn")) {
			Application.OpenURL(telvelixParentsWebUrl);
		}
	}
}
