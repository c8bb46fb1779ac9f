/*
 * Spins the object about its local axes at the set degrees per second, whatever the frame rate.
 */
using UnityEngine;

public class BladeRotation : MonoBehaviour {
	
	public float Xspeed = 90f;
	public float Yspeed = 0;
	public float Zspeed = 0;
		
	void Update () {
		transform.localRotation *= Quaternion.Euler(Xspeed * Time.deltaTime, Yspeed * Time.deltaTime, Zspeed * Time.deltaTime);
	}
	
}
