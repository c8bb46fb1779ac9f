/*
 * Plays its children's audio in growing steps at least minimumWait apart, then pauses for the
 * timer entry of the last step before starting again. An empty audioList plays nothing and pauses
 * after every step.
 */
using UnityEngine;
using System.Collections.Generic;

public class SoundTimer2 : MonoBehaviour {
	public List<AudioClip> audioList;
	//list of times between each audio clip
	public List<float> timerList;
	AudioSource asrc;
	int index;
	float lastTrig;
	bool isRunning;
	
	float minimumWait;
	
	void Start () {
		minimumWait = .4f;
		lastTrig = 0;
		index = 0;
		
		if  (audioList.Count < timerList.Count){//no wait interval
			isRunning = true;
			return;
		}
		
		isRunning = true;
		
		
		if (timerList[0] < 0) timerList[0] = 0;
		
	}
	
	void trigSound(){
		lastTrig = Time.time;
		if (timerList.Count == index){	
			index = 0;
		}
		
		if (audioList.Count > 0){
			if (timerList[index] >  -1f){
				// Step index plays children 0 through index, so the third step plays three
				// children at once.
				for (int i = 0; i < index+1; ++i)
					transform.GetChild(i).audio.Play();
			}			
		}else{
			lastTrig = Time.time;
			isRunning = false;
			
		}	
		
		// A round ends after as many steps as there are children.
		if (++index == transform.childCount){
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
		}else{
			if (Time.time - lastTrig > minimumWait){
				trigSound();				
			}			
		}
	}
}
