/*
 * Static wrapper for device settings. The static constructor builds the one instance and saves the
 * screen's sleep timeout at that moment. Dimming can be switched off and later restored to that
 * saved value, and the camera and device queries pass straight to iOSDevice.
 */
using UnityEngine;


public class iOS {
	
	public float accelerometerUpdateInterval = 1.0f / 60.0f;
	
	float lowPassKernelWidthInSeconds = 1.0f;

    float LowPassFilterFactor;

	float sleepTimeout;
    private static iOS instance;
	void Init () {
        SetLowpassFilterFactor(lowPassKernelWidthInSeconds);
		sleepTimeout = Screen.sleepTimeout;
	}
    private void SetLowpassFilterFactor(float kernelWidth)
    {
        // With the default 1/60 s interval and a 1 s kernel, the factor is about 0.0167; a shorter
        // kernel gives a larger factor.
        LowPassFilterFactor = accelerometerUpdateInterval / kernelWidth;
    }

	public static float LowpassAccelerationKernelWidthInSeconds {
		set {
            instance.lowPassKernelWidthInSeconds = value;
            instance.SetLowpassFilterFactor(value);
			// Setting the width pushes both the interval and the new factor to iPhoneSettings at
			// once.
			iPhoneSettings.accelerometerUpdateInterval = instance.accelerometerUpdateInterval;
			iPhoneSettings.accelerometerFilterFactor = instance.LowPassFilterFactor;
		}
	}
	
	public static void DisableScreenAutorotation() {
		iOSOrientationManager.DisableScreenAutorotation();
	}
	
	public static void DisableScreenDimming() {
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}
	
	public static void EnableScreenDimming() {
		Screen.sleepTimeout = (int)instance.sleepTimeout;
	}
	
	// The instance exists from the first use of iOS, with the sleep timeout of that moment saved.
	static iOS() {
		instance = new iOS();
		instance.Init();
	}
	
	public static bool liveCameraShown { get { return iOSDevice.liveCameraShown; } }
	public static Texture2D ARTexture { get { return iOSDevice.ARTexture; } }
	public static bool IsNextGenDevice { get { return iOSDevice.nextGen; } }
	public static void StartCameraCapture() { iOSDevice.StartCameraCapture(); }
	public static void StopCameraCapture() { iOSDevice.StopCameraCapture(); }
}
