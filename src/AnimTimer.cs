/*
 * Plays the listed objects' animations one per frame, in list order. After the last object it
 * pauses for that object's timer entry, then starts the list again; Update triggers while
 * isRunning and waits while not.
 */
using UnityEngine;
using System.Collections.Generic;

public class AnimTimer : MonoBehaviour {
	
	public List<AnimationClip> animationClips;
	
	public List<GameObject> objects;
	
	public List<float> timerList;
	
	int index;
	
	GameObject currentObj;
	
	
	float nextTrig;
	float lastTrig;
	
	bool isRunning;
	
	// Use this for initialization
	void Start () {
		lastTrig = 0;
		index = 0;
		
		if  (objects.Count < timerList.Count){//no wait interval
			isRunning = true;
			return;
		}
		
		isRunning = true;
		
		
		if (timerList[0] < 0) timerList[0] = 0;
		
	}
	
	void trigAnim(){
		if (timerList.Count == index){
			
			index = 0;
		}

		currentObj = objects[index];
		
		currentObj.animation.Stop();
		
		// A timer entry of -1 or less only stops that object's animation and does not replay it.
		if (timerList[index] >  -1f){
			currentObj.animation.Play();
		}
		
		
		if (++index == objects.Count){
			isRunning = false;
			lastTrig = Time.time;
		}
		
	}
	
	// Update is called once per frame
	void Update () {
		if (!isRunning){			
			if (Time.time - lastTrig >= timerList[index-1]){				
				isRunning = true;
			}
			return;
		}
		trigAnim();		
	}
}
