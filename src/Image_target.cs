using UnityEngine;

/// <summary>
/// This is the image that the device's camera tracks on the ground; cameraObject is that camera.
/// </summary>
public class Image_target : MonoBehaviour {
	public GameObject cameraObject;
}
