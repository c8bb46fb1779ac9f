using UnityEngine;

public class RandomRotation : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		// This gives a random yaw from 0 to 360 degrees around the world up axis.
		transform.RotateAround(new Vector3(0,1f,0), Random.Range(0f, 360f));
	}
}
