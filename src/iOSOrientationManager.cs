using UnityEngine;

/// <summary>
/// This keeps the screen in the orientation that it has.
/// </summary>
public static class iOSOrientationManager {
	public static void DisableScreenAutorotation() {
		Screen.autorotateToPortrait = false;
		Screen.autorotateToPortraitUpsideDown = false;
		Screen.autorotateToLandscapeLeft = false;
		Screen.autorotateToLandscapeRight = false;
	}
}
