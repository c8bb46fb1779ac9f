/*
 * Holds ground and camera start and distance values set in the inspector; it has no methods.
 */
using UnityEngine;

public class Effects : MonoBehaviour {
	
	public GameObject ground;
	public Transform cameraTransform;
	public float groundStart;
	public float groundDistance;
	public float cameraStart;
	public float cameraDistance;
	private float elapsedTime;
	
}
