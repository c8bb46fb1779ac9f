/*
 * Sets up a landing scene. Awake scans every GameObject once to collect the ground, clouds,
 * shadow, passenger template and helicopter, and sets the ambient audio. It then starts InitGround
 * and finds the ground GUI. InitGround seats the passenger, standing by this object for a pickup
 * or small inside the helicopter for a dropoff, and a frame later reports the landing to GameMgr.
 */
using UnityEngine;
using System;
using System.Collections;
public partial class GroundSceneController : MonoBehaviour {
	Transform passenger;
	GameObject shadow;
	GameObject ground;
	Transform cameraTransform;
	
	GameObject clouds;
	Effects effect;
	Helicopter copter;
	bool isPickup;
	bool isReadyForLiftoff;
		
	GUIGroundController GUIcontrol;
	
	void Awake(){
		GameObject[] gobjs = FindObjectsOfType(typeof(GameObject)) as GameObject[];
		int samecount = 0;
		foreach(GameObject gobj in gobjs){
			if (gobj.name == "scene_groundPickup_geometry"){
				samecount++;
				ground = gobj;
				// Of the objects with this name, the last one seen becomes ground and the second
				// one met is lowered by the offset.
				if (samecount == 2){
					gobj.transform.position = new Vector3(gobj.transform.position.x,
					gobj.transform.position.y- EndGameController.PositionOffset ,
					gobj.transform.position.z);
				}
				
			}else if (gobj.name == "clouds"){
				clouds = gobj;
			}else if (gobj.name == "shadow_plane"){
				shadow = gobj;
			}else if (gobj.name == "passengers_NPCs"){
				passenger = gobj.transform;
			}else if (gobj.name == "heli_container"){
			
				copter = (Helicopter)gobj.GetComponent(typeof(Helicopter));
					
			}else if (gobj.name.Equals("ground_moving_cloud_cast_shadow")){
				GameObject.Find ("home_audio").audio.volume = 0f;
				// Ambient volume falls with the journeys made: with 5 trips, after 2 journeys it
				// is 1 - 2/6, about 0.67.
				gobj.audio.volume = new GameMgr.FaderAudioVariant().getValue();
			}						
		}
		
		
		
		effect = (Effects)ground.GetComponent(typeof(Effects));
		
		Image_target trackTarget = (Image_target)FindObjectOfType(typeof(Image_target));
		
 		cameraTransform = trackTarget.cameraObject.transform;
		
		
		StartCoroutine(InitGround());
		
		GameObject GUIHelp = GameObject.Find("gui_groundHelp");

		GUIcontrol = (GUIGroundController) GUIHelp.GetComponent(typeof(GUIGroundController));
		
		
		
			
	}
	
	void InitPassengerPickup(Transform prefab){
		GameMgr.landinginfo info = GameMgr.LandingInfo;
		
		// This local hides the passenger field, which is passed in as the fallback prefab.
		Transform passenger;
		if (info.prefab == null){
			passenger = (Transform)Instantiate(prefab);
		}else{
			passenger = (Transform)Instantiate(info.prefab);
		}
		
		passenger.parent = transform;
		passenger.localPosition = new Vector3(1.13f, 0f, 3.55f); 
		passenger.localRotation = Quaternion.identity;
		passenger.localScale = new Vector3(1f, 1f, 1f);
	}
	
	void InitPassengerDropoff(Transform prefab){
		GameMgr.landinginfo info = GameMgr.LandingInfo;
		
		Transform passenger;
		if (info.prefab == null){
			passenger = (Transform)Instantiate(prefab);
		}else{
			passenger = (Transform)Instantiate(info.prefab);
		}
		
		passenger.parent = copter.transform;
		passenger.localPosition = new Vector3(.8f, -.11f, 1.26f); 
		passenger.localRotation = Quaternion.identity;
		passenger.localScale = new Vector3(.4f, .4f, .4f);

		
		
	}
	
	/// <summary>
	/// The landing: the passenger is seated as GameMgr.LandingInfo says, with passengers_NPCs as the fallback prefab, and
	/// the trip counts the landing once the scene runs.
	/// </summary>
	IEnumerator InitGround(){
		isPickup = GameMgr.LandingInfo.isPickup;
		if (isPickup){
			InitPassengerPickup(passenger);
		}else{
			InitPassengerDropoff(passenger);
		}
		yield return null;
		// In GameMgr, a landing after a pickup moves on to the dropoff stage, or ends the game
		// once all trips are done. A landing after a dropoff loads the home ground and counts the
		// journey.
		GameMgr.setEvent(GameMgr.e_Event.landed);
	}
	
}
