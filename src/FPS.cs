using UnityEngine;

public class FPS : MonoBehaviour {
	public float updateInterval = 0.5F;
	
	private float accum   = 0; // FPS accumulated over the interval
	private int   frames  = 0; // Frames drawn over the interval
	private float timeleft; // Left time for current interval
	
	void Start()
	{
	    timeleft = updateInterval;  
	}
	
	void Update()
	{
	    timeleft -= Time.deltaTime;
	    // Instant FPS readings are summed and then averaged over the interval's frames.
	    accum += Time.timeScale/Time.deltaTime;
	    ++frames;
	
	    // Interval ended - update GUI text and start new interval
	    if( timeleft <= 0.0 )
	    {
	        // display two fractional digits (f2 format)
	        float fps = accum/frames;
	        string format = System.String.Format("{0:F2} FPS",fps);
	        guiText.text = format;
	
	        // Below 10 FPS shows red, below 30 yellow, otherwise green.
	        if(fps < 10)
	            guiText.material.color = Color.red;
	        else 
	            if(fps < 30)
	                    guiText.material.color = Color.yellow;
	            else
	                guiText.material.color = Color.green;
	        timeleft = updateInterval;
	        accum = 0.0f;
	        frames = 0;
	    }
	}
}
