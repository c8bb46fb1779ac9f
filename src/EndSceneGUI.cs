/*
 * Draws the end screen. Start finds the camera and the GUIhelper object under Main Camera, lays
 * out the centered backdrop and two buttons, plays the button sound once, and leaves every helper
 * child rewound and hidden. OnGUI draws the backdrop each frame; the replay button loads the
 * airborne scene and the home button loads the home ground scene.
 */
using UnityEngine;
public class EndSceneGUI : MonoBehaviour {
	
	Rect backDropRect;
	Rect yellowBtnRect;
	Rect greenBtnRect;
	
	public float GUI_EnterTime = 4.0f;
	
	
	
	public GUISkin guiskin;
	public Texture2D BackDrop;
	public Transform GUIhelper;

	
	public AudioClip btnsnd;
		
	private Camera cam;
	private AudioSource asrc;
	
	
	// Use this for initialization
	void Start () {
      
		cam = (Camera) GameObject.Find("Main Camera/camera_container/camera").GetComponent(typeof(Camera));
		GUIhelper = GameObject.Find("Main Camera/camera_container/GUIhelper").transform;
	
		buildcoords();	
		
		asrc = (AudioSource) this.GetComponent(typeof(AudioSource));
		asrc.PlayOneShot(btnsnd);	
		
		// resetAnim rewinds and hides first, then stopAnim disables each Animation, so the helper
		// objects stay hidden at their first frame.
		resetAnim();
		
		stopAnim();
		

	}
	
	
	void buildcoords(){
		// The backdrop is centered: on a 1024x768 screen, a 512x256 backdrop starts at (256, 256).
		backDropRect = new Rect((Screen.width-BackDrop.width) * .5f, (Screen.height-BackDrop.height)* .5f, BackDrop.width, BackDrop.height);
		// Both buttons sit 130 px from the left, one 50 px above and one 60 px below mid-height,
		// sized by the skin's first two custom styles.
		yellowBtnRect = new Rect(130, Screen.height*.5f-50, guiskin.customStyles[0].fixedWidth, guiskin.customStyles[0].fixedHeight);
		greenBtnRect = new Rect(130, Screen.height*.5f+60, guiskin.customStyles[1].fixedWidth, guiskin.customStyles[1].fixedHeight);
		

	}
		
	void stopAnim(){
		// The true argument includes inactive children, and the list also holds GUIhelper's own
		// transform.
		foreach(Transform tf in GUIhelper.gameObject.GetComponentsInChildren<Transform>(true)){
			if (tf.GetComponent(typeof(Animation)) as Animation != null)
				((Animation)tf.GetComponent(typeof(Animation))).enabled = false;
			
			if (tf.GetComponent(typeof(MeshRenderer))as MeshRenderer != null)
				((MeshRenderer)tf.GetComponent(typeof(MeshRenderer))).enabled = false;
		}	
	}
	
	void resetAnim(){
		foreach(Transform tf in GUIhelper.gameObject.GetComponentsInChildren<Transform>(true)){
			if (tf.GetComponent(typeof(Animation)) as Animation != null)
				((Animation)tf.GetComponent(typeof(Animation))).Rewind();
			
			if (tf.GetComponent(typeof(MeshRenderer))as MeshRenderer != null)
				((MeshRenderer)tf.GetComponent(typeof(MeshRenderer))).enabled = false;
		}	
	}

	void updateRects(){
		greenBtnRect = new Rect(130, Screen.height*.5f+60, guiskin.customStyles[1].fixedWidth, guiskin.customStyles[1].fixedHeight);		
	}
	
	void playBtnSound(){
		asrc.PlayOneShot(btnsnd);	
	}
	void OnGUI() {
		GUI.skin = guiskin;
		GUI.depth = 1;	
		
		GUI.Label(backDropRect, BackDrop);
		
		if (GUI.Button(yellowBtnRect, "", "btn-replay")){
			Application.LoadLevel(Scenes.AirbornSceneName);
		}
		
		if (GUI.Button(greenBtnRect, "", "btn-bg-home")){
			Application.LoadLevel(Scenes.HomeSceneName);
		}
		
	}
}
