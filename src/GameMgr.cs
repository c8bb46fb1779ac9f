using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// This is static game state shared across scene loads. init runs its setup only once.
/// </summary>
public static class GameMgr{
	
	public class guiinfo{
		public Texture2D	texture1;
		public Texture2D	texture2;
		public int			texturecount;
	}
	
	public class landinginfo{
		
		public Transform prefab;
		public bool isPickup;
		public int passengerIndex;
		public int placeIndex;
	}
	
	public enum e_Event{
		callfinished,
		landed
	};
	
	private static bool inited = false;
	private static int[] randomplaceArray;
	private static int[] randompassengerArray;
	/// <summary>
	/// Indices used below: 2 is main_menu, 3 is homeground, 4 is EndScene. This order must be kept.
	/// </summary>
	private static string[] _sceneNames = new string[] { "helicopter_in_air", "phone_scene", "main_menu", "homeground" , "EndScene"};
	
	private static int numtrips;
	private static int GUIcount;
	
	private static int journeynum;
	private static int _landindex;
	
	private static bool isPickup;
	private static bool _isGameOver = false;
	private static List<Texture2D> textList;
	
	/// <summary>
	/// The GUI variant (GUIcount) with its two textures: "GUI_Fonts" holds two for each variant, in order.
	/// </summary>
	public static guiinfo gui {
		get {
			if (!inited) init();
			guiinfo info = new guiinfo();
			info.texturecount = GUIcount;
			info.texture1 = textList[GUIcount * 2 - 2];
			info.texture2 = textList[GUIcount * 2 - 1];
			return info;
		}
	}
	
	/// <summary>
	/// The first landing of a trip picks up the journey's passenger, the second drops them off at the journey's place.
	/// </summary>
	public static landinginfo LandingInfo {
		get {
			if (!inited) init();
			landinginfo info = new landinginfo();
			info.isPickup = _landindex == 0;
			info.passengerIndex = randompassengerArray[journeynum % numtrips];
			info.placeIndex = randomplaceArray[journeynum % numtrips];
			info.prefab = PassengerPrefab(info.passengerIndex);
			return info;
		}
	}
	
	/// <summary>
	/// The passenger on board: only between a trip's pickup and its dropoff.
	/// </summary>
	public static Transform CurrentPassengerPrefab {
		get {
			if (!inited) init();
			return _landindex == 1 ? PassengerPrefab(randompassengerArray[journeynum]) : null;
		}
	}
	
	private static Transform PassengerPrefab(int passengerIndex){
		GameObject prefab = Resources.Load("passenger" + passengerIndex) as GameObject;
		return prefab ? prefab.transform : null;
	}
	
	/// <summary>
	/// The ambient volume fades with the journeys made: 1 at the start, less after each journey.
	/// </summary>
	public class FaderAudioVariant{
		public float getValue(){
			if (!inited) init();
			return 1f - (float)journeynum / (numtrips + 1);
		}
	}
	
	/// <summary>
	/// callfinished restarts at the menu; landed advances the current trip.
	/// </summary>
	public static void setEvent(e_Event e){
		switch(e){
		case e_Event.callfinished:
			newGame();
			break;
		case e_Event.landed:
			newtrip();
			break;
		}
	}
	
	private static void gameOver(){
		if (!inited) init();
		

		journeynum = 0;
		_landindex = 0;
		_isGameOver = true;
		
		
		Application.LoadLevel(_sceneNames[4]);
		
	}
	
	public static void reSeedGame(){	
			_isGameOver = false;
			// The int Range excludes its maximum, so this yields 1 or 2.
			GUIcount = UnityEngine.Random.Range(1,3);
			_landindex = 0;
			isPickup = true;
			Application.LoadLevel(_sceneNames[2]);
	
	}
	public static void newGame(){
		
		if (!inited) init();		
		
		journeynum = 0;
		_landindex = 0;
		_isGameOver = false;
		
		Application.LoadLevel(_sceneNames[2]);		
		
	}
	
	private static void newtrip(){
		if (!inited) init();
		
		// The second landing of a trip goes to the home ground and starts the next journey. The
		// first landing either ends the game after numtrips journeys, with new orders for the
		// next game, or moves to the second landing.
		if (_landindex >=1){
			++journeynum;
			_landindex = 0;				
			
			Application.LoadLevel(_sceneNames[3]);				
			
			return;
		}
		
		if (journeynum >= numtrips) {
			resetGame();
		}else{
			++_landindex;
		}
		
	}
	
	private static void resetGame(){		
		
		journeynum = 0;
		_landindex = 0;
		_isGameOver = true;		
		initArray();
		Application.LoadLevel(_sceneNames[4]);
	}
	
	/// <summary>
	/// Each array is a random order of 1..numtrips, built by retrying on duplicates. For example, 5
	/// gives a permutation of 1..5. With 0, the arrays are empty.
	/// </summary>
	private static void initArray(){
		List<int> templist = new List<int>();
		int candidate = 0;
		while (templist.Count <numtrips){
			candidate = UnityEngine.Random.Range(1,numtrips+1);
			if (!templist.Contains(candidate))
					templist.Add(candidate);
		}
		randomplaceArray = templist.ToArray();
		
		templist = new List<int>();
		while (templist.Count <numtrips){
			candidate = UnityEngine.Random.Range(1,numtrips+1);
			if (!templist.Contains(candidate))
					templist.Add(candidate);
		}
		randompassengerArray = templist.ToArray();
	}
	
	public static void init(){
		if (inited) return;
		
		
		isPickup = true;
		numtrips = 5;
		GUIcount = UnityEngine.Random.Range(1,3);
		journeynum = 0;
		_landindex = 0;
		
		
		textList = new List<Texture2D>( Resources.LoadAll<Texture2D>("GUI_Fonts") );
		
		initArray();
		inited = true;
	}
}
