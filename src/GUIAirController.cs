/*
 * Draws the flight GUI and runs its flow through OnGUI. Before the first fade, the backdrop is
 * dimmed and the help animation loops. A fadeIn message then fades the backdrop and helicopter
 * icon from opaque to clear and starts the flight. During the flight the icon crosses the screen
 * over journeyDuration. A tap on the helicopter plays a hint sound, or fades out once the landing
 * help has started, and reaching the journey's end also fades out. A fade out that reaches full
 * alpha loads the phone scene.
 */
using UnityEngine;
public class GUIAirController : MonoBehaviour {
	
	public Texture2D backdrop1;
	public Texture2D backdrop2;
	public Texture2D copterLeft;
	
	public float journeyDuration = 150;
	bool isRunning = false;
	
	Texture2D texA;
	Texture2D texB;
	
	Rect oneBackdroprect;
	Rect twoBackdroprect;
	Rect helprect;
	Rect texArect;
	Rect texBrect;
	
	float copterstartX;
	float copterendX;
	
	Rect copterRect;
	float starttime;
	
	enum guimode{
		one,
		two
	};
	
	
	bool hasLandingHelp;
	bool showLandingHelp;
	public Texture2D[] aninimationFrames;
	public float duration = 1.5f;
	float frameDuration = 0;
	int framesLength = 0;
	int curFrame = 0;
	float curFrameTime = 0;	
	int delayCounter = 0;
	
	Texture2D currentHelpimg;
	bool isFading = false;
	float fadeTime;
	float fadeStartTime;
	float alpha;
	bool dofadeIn = false;
	bool hasPlayedHintSound = false;
	
	Helicopter copter;
	guimode gm;
	// Use this for initialization
	void Start () {
		Debug.Log ("GUIAIR CONTROLLER Start");
		GameObject[] gobjs = FindObjectsOfType(typeof(GameObject)) as GameObject[];
		foreach(GameObject gobj in gobjs){
			if (gobj.name == "Main Camera/Heli_Anchor"){
				copter = gobj.GetComponent("Helicopter") as Helicopter;
				break;
		 	}
		}
		
		buildcoords();
		
		starttime = Time.time;
		
		hasLandingHelp = false;
		showLandingHelp = false;
		
		// GUI variant 1 uses the first backdrop and its layout; any other variant uses the second.
		if (GameMgr.gui.texturecount == 1){
			currentHelpimg = backdrop1;		
			gm = guimode.one;
		}else{
			currentHelpimg =backdrop2;
			gm = guimode.two;
			
		}
		framesLength = aninimationFrames.Length;
		
		frameDuration   = duration / framesLength;
		
		// The icon starts 200 px left of the screen and ends 200 px past the right edge, so at its
		// 200 px width it enters and leaves fully hidden.
		copterstartX = -200;
		copterendX   = Screen.width + 200;
		
		
		texArect = new Rect(0f, 0, Screen.width, Screen.height);
		
		
		updateCopterRect();
		
	}
	
	void buildcoords(){
		oneBackdroprect = new Rect(0,Screen.height * .62f,Screen.width,Screen.height *.42f);
		twoBackdroprect = new Rect(0,Screen.height * .247f,Screen.width,Screen.height*.55f);
		texArect  = new Rect(0,0,Screen.width,Screen.height);	
		helprect = new Rect((Screen.width - backdrop1.width) * .5f, (Screen.height-backdrop1.height) * .5f, backdrop1.width, backdrop1.height);
		
		
	}
	
	void updateCopterRect(){
		// The progress fraction is elapsed over journeyDuration. For example, 75 s of 150 puts the
		// icon halfway. Lerp clamps the position after the end.
		copterRect = new Rect(Mathf.Lerp(copterstartX, copterendX, (Time.time-starttime)/journeyDuration),Screen.height*.078f , 200, 100 );
	}
	
	void playLandingHelpSnd(){
		// The first hint plays the place's landing help; every later call plays a pickup
		// confirmation.
		if (!hasPlayedHintSound){
			copter.playSnd(Helicopter.e_sndtype.LandingHelp);
			hasPlayedHintSound  =true;
		}else{			
			copter.playSnd(Helicopter.e_sndtype.confirmpickup);
		}
				
	}
	
	public void fadeOut(){
		fadeOut(EndGameController.FadeOutDurationInSeconds);
	}
	public void fadeOut(float fadetime){
		Debug.Log ("fade out " + fadetime);
		isFading = true;
		fadeTime = fadetime;	
		fadeStartTime = Time.time;
		dofadeIn = false;
	}
	
	/// <summary>
	/// The airborne scene controller sends this by SendMessage one second after the helicopter
	/// comes in. It pauses the flight until the fade reaches zero.
	/// </summary>
	void fadeIn(float fadetime){
		Debug.Log ("fade in");
		isFading = true;
		fadeTime = fadetime;	
		fadeStartTime = Time.time;
		alpha = 0f;
		isRunning = false;
		dofadeIn = true;
	}
	
	void fadeIt(){
		
		// A fade out rises from 0 to 1 over fadeTime, and a fade in falls from 1 to 0. For
		// example, 0.5 s into a 2 s fade in gives 0.75.
		if (!dofadeIn)			
			alpha = Mathf.Clamp01((Time.time-fadeStartTime)/fadeTime);
		else
			alpha = Mathf.Clamp01(1f-((Time.time-fadeStartTime)/fadeTime));
		
		
		
		// A fade out that reaches full alpha loads the phone scene; a fade in starts there. Reaching zero ends the fade
		// and resumes the flight.
		if (alpha >= 1f && !dofadeIn){
			alpha = 1;
			
			Application.LoadLevel(Scenes.PhonecallSceneName);
			
		}else if(alpha <=0){
			alpha = 0;
			isFading = false;
			isRunning = true;
		}
		
		GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alpha);
	
	}
	
	void DrawAnimationFrames() {
		
		// While fading, taps, the journey clock and the help are all skipped; only the backdrop
		// and the icon are drawn.
		if (isFading){
			fadeIt();
			switch(gm){
			case guimode.one:	
				GUI.Label(oneBackdroprect, backdrop1);
				break;
			case guimode.two:	
				GUI.Label(twoBackdroprect, backdrop2);
				break;
			}
			GUI.Label(copterRect, copterLeft);	
			return;
		}
		
		// Before the flight starts, the help animation loops over a half-grey backdrop.
		if (!isRunning){
			hasLandingHelp = false;
			showLandingHelp = false;
			switch(gm){
			case guimode.one:
				GUI.color = new Color(.5f, .5f, .5f, .5f);
				GUI.Label(oneBackdroprect, backdrop1);
				break;
			case guimode.two:	
				GUI.color = new Color(.5f, .5f, .5f, .5f);
				GUI.Label(twoBackdroprect, backdrop2);
				break;
			}
			
			GUI.color = new Color(1f, 1f, 1f, 1f);
			
			if (aninimationFrames==null||(aninimationFrames.Length<1)) {
	            return;
	        }
        	//check if duration is over
			if (Time.time - curFrameTime >= frameDuration ){
				curFrameTime = Time.time;
				
				if (curFrame == framesLength-1){
					// The last frame is held before frame 0 returns. For example, with duration
					// 1.5 and 10 frames, frameDuration is 0.15 and (int)(5/0.15) is 33, so the
					// last frame is held for 35 ticks, about 5.25 s.
					if (delayCounter > (int)(5/frameDuration)){
						showLandingHelp = true;
						curFrame = 0;
						delayCounter = 0;	
					}else{
						delayCounter++;
					}
				}else{
					curFrame += 1;
				}
				
  			}	

			GUI.DrawTexture(helprect, aninimationFrames[curFrame]);
			return;
		}
		
		// A tap that hits the helicopter is handled and ends this frame's drawing; other taps fall
		// through.
		if (Input.GetMouseButtonDown(0)){
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
		
			if (Physics.Raycast(ray, out hit, 2000)){							
				GameObject obj = hit.collider.gameObject;
				if (obj.GetComponent("Helicopter")){
				
					if (hasLandingHelp)		
						fadeOut();
					else{					
						playLandingHelpSnd();			
					}
					return;
				}
				
			}
		}

			switch(gm){
			case guimode.one:	
				GUI.Label(oneBackdroprect, backdrop1);
				break;
			case guimode.two:	
				GUI.Label(twoBackdroprect, backdrop2);
				break;
			}
		
		
		// At the journey's end the destination sound plays and the fade out toward the phone scene
		// starts. Two scene audio objects are muted or stopped, so both must exist in the scene.
		if (Time.time-starttime >= journeyDuration)
		{
			copter.playSnd(Helicopter.e_sndtype.MapDestinationReached);
			fadeOut(EndGameController.FadeOutDurationInSeconds);
			
			GameObject.Find("home_audio").audio.volume = 0f;
			GameObject.Find("distance_zero_flying_part_02_small").audio.Stop();
			
			return;
		}

		//scrolling copter
		GUI.Label(copterRect, copterLeft);
		
		updateCopterRect();	
		
		if (!hasLandingHelp){
			// Help starts once elapsed time reaches 70% of journeyDuration. For example, with
			// 150, that is 105 s.
			if ((Time.time - starttime)*100 >= journeyDuration*70){
				//start help
				hasLandingHelp = true;
				playLandingHelpSnd();	
			}
		}
		
		if (showLandingHelp)	
			GUI.Label(helprect, currentHelpimg);
	}
		
	void OnGUI() {
		GUI.depth = 1;
		DrawAnimationFrames();
	}
}
