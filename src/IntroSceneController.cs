using UnityEngine;

public class IntroSceneController : MonoBehaviour {

	/// <summary>
	/// This is set on the component.
	/// </summary>
	public float movieLengthTimeInSeconds;
	
	
	void Start () {
	}
	
}
