using UnityEngine;

public class scrFPSdisplay : MonoBehaviour
{
    public float updateInterval = 0.1f;

    private float accum;    // FPS accumulated over the interval
    private int frames;     // Frames drawn over the interval
    private float timeleft; // Left time for current interval

	// Use this for initialization
	public void Start ()
	{
	    if( !GetComponent<GUIText>() )
	    {
	        print ("FramesPerSecond needs a GUIText component!");
	        enabled = false;
	        return;
	    }
	    timeleft = updateInterval; 
	}

	// Update is called once per frame
	public void Update ()
	{
	    timeleft -= Time.deltaTime;
	    // Time.timeScale/Time.deltaTime is the unscaled rate of this frame; at timeScale 1 and
	    // 0.02 s it adds 50.
	    accum += Time.timeScale/Time.deltaTime;
	    ++frames;

	    // Interval ended - update GUI text and start new interval
	    if( timeleft <= 0.0 )
	    {
	        // display two fractional digits (f2 format)
	        GetComponent<GUIText>().text = "" + (accum/frames).ToString("f2");
	        timeleft = updateInterval;
	        accum = 0.0F;
	        frames = 0;
	    }
	}
}
