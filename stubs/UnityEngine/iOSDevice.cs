// Stands in for the phone itself, not the engine: its camera capture (a native plug-in on the device) and its
// generation. The host sets cameraImage, or leaves it null for a device without a camera, and nextGen.
using UnityEngine;

public static class iOSDevice {
	public static Texture2D cameraImage;
	public static bool nextGen;
	static bool capturing;

	public static void StartCameraCapture() { capturing = true; }
	public static void StopCameraCapture() { capturing = false; }
	/// <summary>While capturing: the camera's image, or a blank 1x1 texture where there is no camera.</summary>
	public static Texture2D ARTexture { get { return !capturing ? null : cameraImage ?? new Texture2D(1, 1); } }
	public static bool liveCameraShown { get { return capturing && cameraImage != null; } }
}
