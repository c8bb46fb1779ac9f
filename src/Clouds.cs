using UnityEngine;
using System.Collections;



public partial class Clouds{
	
	static Clouds instance;
	Transform cameraTransform;
	GameObject cloudsPrefab;
	GameObject clouds;
	
	private void Init() {
		cloudsPrefab = (GameObject)Resources.Load("clouds_particles");
        clouds = (GameObject)GameObject.Instantiate(cloudsPrefab);
		clouds.transform.parent = GameObject.Find("heli_container").transform;
		clouds.transform.localPosition = new Vector3(0f,-.68f,0f);
      
	}
	
	
	public static void FadeIn(float duration){
		GameObject[] gobjs;
		
  		gobjs = GameObject.FindObjectsOfType(typeof(GameObject)) as GameObject[];
		
		// The array is scanned once; each match moves out, and with none nothing does.
		foreach(GameObject gobj in gobjs){
			// Each match gets its own new controller object to run its move-out coroutine.
			if (gobj.name == "fluffyClouds(Clone)" || gobj.name == "clouds_pass"){
				((MonoBehaviour)(new GameObject()).AddComponent(typeof(FluffyCloudsController))).StartCoroutine(MoveOut(0.01f, gobj, duration));
			}
		}
	}
	
	
	public static void FadeOut(float duration){
		// The instance is created on first use, and again once its clouds have gone with their scene, and attaches the
		// cloud particles under heli_container.
		if(instance == null || !instance.clouds) {
			instance = new Clouds();
			instance.Init();
		} 
		
		if (instance.clouds != null)
			fadeout(instance.clouds, duration);
		
	}
	
	static void fadeout(GameObject obj, float duration) {
		((MonoBehaviour)(new GameObject()).AddComponent(typeof(FluffyCloudsController))).StartCoroutine(FadeAlpha(obj, duration));
	}
	
	static IEnumerator FadeAlpha(GameObject obj, float duration) {
		Material material = obj.renderer.material;
		float start = Time.time;
		float alpha = 1f;
		while (alpha > 0f) {
			alpha = 1f - Mathf.Clamp01((Time.time - start) / duration);
			material.color = new Color(material.color.r, material.color.g, material.color.b, alpha);
			yield return null;
		}
	}
	
	// The clouds rise out of view by moveOutDistance over the duration.
	const float moveOutDistance = 10f;
	
	static IEnumerator MoveOut(float delay, GameObject obj, float duration) {
		yield return new WaitForSeconds(delay);
		Vector3 from = obj.transform.position;
		float start = Time.time;
		float done = 0f;
		while (done < 1f) {
			done = Mathf.Clamp01((Time.time - start) / duration);
			obj.transform.position = from + Vector3.up * (moveOutDistance * done);
			yield return null;
		}
	}
	
}

/// <summary>
/// This runs the clouds' coroutines, as Clouds is not a component.
/// </summary>
public class FluffyCloudsController : MonoBehaviour {
	
}
