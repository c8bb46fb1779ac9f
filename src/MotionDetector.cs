using UnityEngine;
using System.Collections;

public partial class MotionDetector : MonoBehaviour {
	public float sqrMagnitudeThreshold = 1.0e-2f;
	public float sqrMagnitudeThresholdNextGen = 1.0e-4f;
	public float updateInterval = 0.25f;
	
    private float magnituteThreshold;
	private float sqrMagnitude;

	void Start() {
		// Next-gen devices use the smaller threshold: 1e-4 against 1e-2.
		magnituteThreshold = 
			iOS.IsNextGenDevice ? sqrMagnitudeThresholdNextGen : sqrMagnitudeThreshold;
		StartCoroutine(MonitorSpeed());
	}
	
	// The acceleration is sampled every updateInterval; once its change falls under the threshold, the object is
	// told that the device has stopped moving.
	IEnumerator MonitorSpeed() {
		Vector3 last = Input.acceleration;
		while (true) {
			yield return new WaitForSeconds(updateInterval);
			sqrMagnitude = (Input.acceleration - last).sqrMagnitude;
			last = Input.acceleration;
			if (sqrMagnitude < magnituteThreshold) {
				SendMessage("OnStoppedMoving");
				yield break;
			}
		}
	}
}
