using UnityEngine;
using System.Collections;

public partial class AirbornSceneController : MonoBehaviour {
	
	/// <summary>
	/// The live camera image is drawn onto this target each frame, but only when the camera texture
	/// has a usable size.
	/// </summary>
	public Transform cameraGroup;
	public Transform cameraImageTarget;
	public float LowpassKernelWidthInSeconds = 1;
	GameObject clouds;
	
	public float timeUntilPhoneScene = 3.0f;
	float timeUntilPhoneRingSound;
	float timeUntilPhoneReplySound;
	
	GameObject copterObject;
	Helicopter copter;
	Transform passenger;
	
	Transform cameraTransform;
	Texture2D texture;
	bool doesSupportAR;
	
	bool hasPassenger = false;
	bool passengerRight = false;
	
	GUIAirController GUIcontrol;
	
	/// <summary>
	/// Start has to run InitHelicopter first, because the skydome fallback reparents the main
	/// camera onto copterObject.
	/// </summary>
	void Start () {
		InitHelicopter();
		
		// Only an object named exactly "clouds" is picked up. If several match, the last one found
		// wins. If none match, clouds stays null.
		GameObject[] gobjs = FindObjectsOfType(typeof(GameObject)) as GameObject[];
		foreach(GameObject gobj in gobjs){
			if (gobj.name == "clouds")
				clouds = gobj;
			}
		
		
		GameObject GUIHelp = GameObject.Find("gui_air_help");

		GUIcontrol = (GUIAirController) GUIHelp.GetComponent(typeof(GUIAirController));
	
		
		
		
		// The ring comes 1 s after the scene timer and the reply 1.5 s after the ring. For
		// example, 3.0 gives a ring at 4.0 and a reply at 5.5.
		timeUntilPhoneRingSound = timeUntilPhoneScene + 1;
		timeUntilPhoneReplySound = timeUntilPhoneRingSound + 1.5f;
				
		StartCoroutine(WaitBeforeLoadingNextScene());
		
	}
	
	void Update () {
		// Capture is restarted whenever the live camera is not shown; StartCameraCapture takes a
		// fresh texture.
		if (!iOS.liveCameraShown) {
			StartCameraCapture();
		}
		
		
		if(doesSupportAR) {
			Graphics.Blit(texture, cameraImageTarget.renderer.material);
		}
		
	}
	
	void AnimatePassengerWithCameraRotation() {
		if(!hasPassenger) return;
		
		// shouldBeRight is true when the absolute z of the camera's right axis lies within 0.2 of
		// sinpi4.
		Vector3 headingVector = cameraTransform.TransformDirection(Vector3.right);
		const float sinpi4 = 0.70710678f;
		bool shouldBeRight = isEqual(
			headingVector.z > 0 ? headingVector.z : -headingVector.z, sinpi4, 0.2f
		);
		
		// Only a change of side updates passengerRight.
		if(passengerRight == shouldBeRight) return;        // nothing to do
		
		passengerRight = shouldBeRight;
	}
	
	void OnApplicationPause(bool paused) { }
	
	void InitHelicopter() {
		copterObject = (GameObject)GameObject.Instantiate(Resources.Load("heli_container"));
		copterObject.transform.position = new Vector3(0, 0, 0);
		copter = (Helicopter)copterObject.GetComponent(typeof(Helicopter));
		StartCoroutine(WaitBeforeHeliComesIn());
	}
	
	void InitPassenger() {
		if(GameMgr.CurrentPassengerPrefab == null) {
			hasPassenger = false;
			return;
		}
		
		hasPassenger = true;
		
		passenger = (Transform)Instantiate(GameMgr.CurrentPassengerPrefab);
		passenger.parent = cameraGroup;
		// The passenger sits 0.5 along x inside cameraGroup and keeps the prefab's own y.
		passenger.localPosition = new Vector3(.5f, passenger.localPosition.y, 0.0f);
		passenger.localRotation = Quaternion.identity;
	}
	
	void StartCameraCapture() {
		iOS.StartCameraCapture();
		
		// Without a texture yet, the next frame's Update asks again, so the frame never blocks.
		texture = iOS.ARTexture;
		if(texture == null) {
			doesSupportAR = false;
			return;
		}
		
		doesSupportAR = TextureHasValidSize(texture);
		if(!doesSupportAR) {
			ReplaceCameraWithSkydome();
		}
		else {
			cameraImageTarget.gameObject.SetActive(true);
			
			// manually configure the point where the image is rendered to
			cameraImageTarget.localPosition = // move image away from the camera
				cameraImageTarget.localRotation * (Vector3.right * cameraImageTarget.localPosition.x);
			// The z scale follows the image aspect. For example, a 640x480 image gives 480/640 =
			// 0.75.
			cameraImageTarget.localScale = new Vector3(1f, 1f, texture.height / (float)texture.width);
		}
	}
	
	void StopCameraCapture() {
		// Stopping is skipped when the live camera is not shown.
		if(!iOS.liveCameraShown) return;
		iOS.StopCameraCapture();
	}
	
	void playComingToGetYou(){
		Debug.Log ("playing coming to get you");
	}
	
	void ReplaceCameraWithSkydome() {
		// The camera is moved to the helicopter's origin, and the first fallback destroys
		// cameraGroup. The skydome and skybox then follow the camera.
		Camera.main.transform.parent = copterObject.transform;
		Camera.main.transform.localPosition = new Vector3(0,0,0);
		Camera.main.transform.localRotation = Quaternion.identity;
		if(cameraGroup) GameObject.Destroy(cameraGroup.gameObject);
        SkyDome.cameraTransform = Camera.main.transform;
        Skybox.cameraTransform = Camera.main.transform;
	}
	
	IEnumerator WaitBeforeHeliComesIn() {
		// The passenger is seated before the first frame's camera capture, which may destroy cameraGroup. The flight GUI
		// fades in once the helicopter has come in.
		InitPassenger();
		yield return new WaitForSeconds(1.0f);
		GUIcontrol.SendMessage("fadeIn", 2.0f);
	}
	
	IEnumerator WaitBeforeLoadingNextScene() {
		// The phone rings and is answered during the flight. phone_scene is loaded by the GUI at the journey's end, or
		// on a tap once the landing help is on, so neither this timer nor the journey cuts the other short.
		yield return new WaitForSeconds(timeUntilPhoneRingSound);
		copter.playSnd(Helicopter.e_sndtype.phonecall);
		yield return new WaitForSeconds(timeUntilPhoneReplySound - timeUntilPhoneRingSound);
		copter.playSnd(Helicopter.e_sndtype.answercall1);
	}
	
	bool isEqual(float value, float target, float tolerance) {
		return Mathf.Abs(value - target) <= tolerance;
	}
	
	// A blank 1x1 texture is what a device without a camera gives.
	bool TextureHasValidSize(Texture2D texture) {
		return texture.width > 1 && texture.height > 1;
	}
	
}
