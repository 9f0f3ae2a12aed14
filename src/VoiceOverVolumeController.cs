using UnityEngine;

/// <summary>
/// Modulates the voice-over volume between a low and a high level, one swing per measure, for a
/// given time or until stopped.
/// </summary>
public class VoiceOverVolumeController : MonoBehaviour
{
	public static VoiceOverVolumeController s_Instance;
	
	private bool modulating = false;
	private float lowLevel;
	private float highLevel;
	private float endTime;
	private float startTime;
	
	void Awake()
	{
		s_Instance = this;
	}
	
	public void StartModulation( float low, float high, float duration )
	{
		lowLevel = low;
		highLevel = high;
		startTime = Time.time;
		endTime = Time.time + duration;
		modulating = true;
	}
	
	public void StopModulation()
	{
		if( modulating )
			AudioManager.VoiceAudio.volume = highLevel;
		modulating = false;
	}
	
	void Update()
	{
		if( !modulating )
			return;
		if( Time.time >= endTime )
		{
			StopModulation();
			return;
		}
		float swing = ( 1.0f + (float)System.Math.Cos( 2.0 * System.Math.PI * ( Time.time - startTime ) / TimingManager.SecPerMeasure ) ) / 2.0f;
		AudioManager.VoiceAudio.volume = lowLevel + ( highLevel - lowLevel ) * swing;
	}
}
