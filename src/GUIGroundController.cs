/*
 * Draws the liftoff help on the ground. Each OnGUI pass advances a looping frame animation
 * centered on screen, then checkHelp decides whether the hint image from GameMgr's GUI variant is
 * drawn over it. Fades only scale GUI alpha: a fade in runs from opaque to clear and ends at zero,
 * while a fade out holds at full alpha.
 */
using UnityEngine;
/*
 * draws the animation help 
 * stuff on the ground behing 
 * the helicopter
 */
 
 
public class GUIGroundController : MonoBehaviour {
	
	public float showdelay = 2.0f;
	
	public float duration = 1.5f;
	public Texture2D[] aninimationFrames;
	Rect helprect;
	bool showLiftoffHelp = false;
	Texture2D currentHelpimg;	
	float lastfliptime;
	bool flipflag = false;
	
	int framesLength;
	float frameDuration;
	
	int curFrame = 0;
	float curFrameTime = 0;	
	int delayCounter = 0;
	
	bool isFading = false;
	float fadeTime;
	float fadeStartTime;
	float alpha;
	bool dofadeIn = false;
	
	// Use this for initialization
	void Start () {
		currentHelpimg = GameMgr.gui.texture1;
		
		showLiftoffHelp = false;
		framesLength = aninimationFrames.Length;
		
		frameDuration   = duration / framesLength;
		
		buildcoords();
		
		lastfliptime = Time.time;
		flipflag = false;
		
		
	}
	
	void buildcoords(){
		// The rect is centered on the first frame's size; for example, a 256x256 frame on a
		// 1024x768 screen sits at (384, 256).
		helprect = new Rect((Screen.width - aninimationFrames[0].width) * .5f, (Screen.height-aninimationFrames[0].height) * .5f, aninimationFrames[0].width, aninimationFrames[0].height);
	}
	
	
	void checkHelp(){
		if (showdelay > 0){
			// This blinks the hint. With showdelay 2, at 2 s it shows with the image switched, at
			// 4 s it hides, at 6 s it shows the other image, and so on.
			if (Time.time-lastfliptime >= showdelay && !flipflag){
				//check
				showLiftoffHelp = true;
				lastfliptime = Time.time;
				if (currentHelpimg == GameMgr.gui.texture1){
					currentHelpimg = GameMgr.gui.texture2;
				}else{
					currentHelpimg = GameMgr.gui.texture1;	
				}
				flipflag = true;
				return;
			}
		
			if (Time.time-lastfliptime >= showdelay && flipflag){
				//check
				showLiftoffHelp = false;
				lastfliptime = Time.time;
				flipflag = false;
				return;
			}
		}else{
			// With no show delay the image still switches every duration seconds, but the help is
			// left hidden.
			if ((Time.time -lastfliptime >= duration) && !flipflag){	
				
				//check
				showLiftoffHelp = true;
				lastfliptime = Time.time;
				if (currentHelpimg == GameMgr.gui.texture1){
					currentHelpimg = GameMgr.gui.texture2;
				}else{
					currentHelpimg = GameMgr.gui.texture1;	
				}
				flipflag = false;
				showLiftoffHelp = false;
				return;
			}
			
		}
	}
	
	public void fadeOut(float fadetime){
		isFading = true;
		fadeTime = fadetime;	
		fadeStartTime = Time.time;
		dofadeIn = false;
	}
	
	void fadeIn(float fadetime){
		isFading = true;
		fadeTime = fadetime;	
		fadeStartTime = Time.time;
		alpha = 0f;
		dofadeIn = true;
	}
	
	void fadeIt(){
		
		if (!dofadeIn)			
			alpha = Mathf.Clamp01((Time.time-fadeStartTime)/fadeTime);
		else
			alpha = Mathf.Clamp01(1f-((Time.time-fadeStartTime)/fadeTime));
		
		
		
		if (alpha >= 1f){
			alpha = 1;
		}else if(alpha <=0){
			alpha = 0;
			isFading = false;
		}
		
		GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alpha);
	
	}
	
	
	void DrawAnimationFrames() {
		
		if (isFading){
			fadeIt();
		}
	
        if (aninimationFrames==null||(aninimationFrames.Length<1)) {
            return;
        }
        
        //check if duration is over
		if (Time.time - curFrameTime >= frameDuration ){
			curFrameTime = Time.time;
			
			if (curFrame == framesLength-1){
				// As in flight, the last frame is held for (int)(5/frameDuration)+2 ticks before
				// the loop restarts and the help is shown.
				if (delayCounter > (int)(5/frameDuration)){
					showLiftoffHelp = true;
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
       
		// checkHelp runs after the frame loop, so a show or hide it makes in this pass decides
		// what is drawn.
		checkHelp();
		if (showLiftoffHelp)
			GUI.Label(helprect, currentHelpimg);
		
    }
	
	void OnGUI() {
		DrawAnimationFrames();
	}
}
