using System;
using UnityEngine;

[Serializable]
public class FrameRate : MonoBehaviour
{
    // How often should the number update?
    public float updateInterval = 0.5f;
 
    // Accumulated framerate during the update interval.
    private float accum; // FPS accumulated over the interval
    
	// Frames drawn over the interval
    private int frames;
    
	// Left time for current interval
    private float timeleft;
	
	public SpriteText DisplayText;
	
	public void Awake  ()
	{
	}
	
	public void Start  ()
	{
		// The object is deactivated, yet timeleft is still set here.
		if (DevicePrefs.ShowOnScreenDebugText == false)
		{
			gameObject.SetActive(false);
		}
		
	    timeleft = updateInterval;
	}
	
	public void Update  ()
	{
		timeleft -= Time.deltaTime;
		// timeScale / deltaTime gives the instantaneous frame rate. These values are summed and
		// then averaged over the frames in the interval.
		accum += Time.timeScale / Time.deltaTime;
		++frames;
		
		if( timeleft <= 0.0 )
		{
		    // display two fractional digits (f2 format)
			DisplayText.Text = String.Empty + (accum/frames).ToString("f2");
			timeleft = updateInterval;
			accum = 0.0f;
			frames = 0;
		}
	}
}
