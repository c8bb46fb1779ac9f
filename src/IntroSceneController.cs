using UnityEngine;
using System.Collections;

public class IntroSceneController : MonoBehaviour {

	/// <summary>
	/// This is set on the component.
	/// </summary>
	public float movieLengthTimeInSeconds;
	
	
	// The game starts once the intro movie has played.
	IEnumerator Start () {
		yield return new WaitForSeconds(movieLengthTimeInSeconds);
		GameMgr.newGame();
	}
	
}
