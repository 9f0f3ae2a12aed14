using UnityEngine;

/// <summary>
/// Shows frames per second every updateInterval seconds.
/// </summary>
public class FPSMeter_script : MonoBehaviour {
	
	private float updateInterval = 0.5f;
	private float accum = 0.0f; // FPS accumulated over the interval
	private float frames = 0; // Frames drawn over the interval
	private float timeleft; // Left time for current interval
	
	void Start()
	{
		timeleft = updateInterval;
	}
	
	void Update()
	{
		timeleft -= Time.deltaTime;
		accum += Time.timeScale/Time.deltaTime;
		++frames;
		
		// Interval ended - update GUI text and start new interval
		if( timeleft <= 0.0f )
		{
			SpriteText mySpriteText = GetComponent<SpriteText>();
			float fps = accum / frames;
			int intFPS = (int)fps;
			mySpriteText.Text = "FPS :: " + intFPS;
			timeleft = updateInterval;
			accum = 0.0f;
			frames = 0;
		}
	}
}
