using UnityEngine;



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
		int foundCount;
		GameObject[] gobjs;
		GameObject cloudObj;
		
  		gobjs = GameObject.FindObjectsOfType(typeof(GameObject)) as GameObject[];
		
		foundCount = 0;
		// The same array is rescanned until two matches are counted in one pass.
		while(foundCount < 2){
			foundCount = 0;
			
			foreach(GameObject gobj in gobjs){
					// Each match gets its own new controller object to run its move-out coroutine.
					if (gobj.name == "fluffyClouds(Clone)"){	
						foundCount+=1;
						cloudObj = gobj;
				   		((MonoBehaviour)(new GameObject()).AddComponent(typeof(FluffyCloudsController))).StartCoroutine(MoveOut(0.01f, cloudObj, duration));
					}
					
					if (gobj.name == "clouds_pass"){
						foundCount+=1;				
						cloudObj = gobj;
				   		((MonoBehaviour)(new GameObject()).AddComponent(typeof(FluffyCloudsController))).StartCoroutine(MoveOut(0.01f, cloudObj, duration));
					}
			}
		}		
	}
	
	
	public static void FadeOut(float duration){
		// The instance is created on first use and attaches the cloud particles under
		// heli_container.
		if(instance == null) {
			instance = new Clouds();
			instance.Init();
		} 
		
		if (instance.clouds != null)
			fadeout(instance.clouds, duration);
		
	}
	
}
