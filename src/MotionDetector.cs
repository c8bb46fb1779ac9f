using UnityEngine;

public partial class MotionDetector : MonoBehaviour {
	public float sqrMagnitudeThreshold = 1.0e-2f;
	public float sqrMagnitudeThresholdNextGen = 1.0e-4f;
	public float updateInterval = 0.25f;
	
    private float magnituteThreshold;
	private float m;

	void Start() {
		// Next-gen devices use the smaller threshold: 1e-4 against 1e-2.
		magnituteThreshold = 
			iOS.IsNextGenDevice ? sqrMagnitudeThresholdNextGen : sqrMagnitudeThreshold;
		StartCoroutine(MonitorSpeed());
	}
}
