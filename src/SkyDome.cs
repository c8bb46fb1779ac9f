using UnityEngine;

/// <summary>
/// The sky follows the camera that the skydome fallback hands it, so it surrounds the view.
/// </summary>
public class SkyDome : MonoBehaviour {
	public static Transform cameraTransform;
	
	protected void Update () {
		if (cameraTransform)
			transform.position = cameraTransform.position;
	}
}

/// <summary>
/// The skybox follows the same camera.
/// </summary>
public class Skybox : SkyDome {
	
}
