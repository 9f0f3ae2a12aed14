using UnityEngine;
using System.Collections;

/// <summary>
/// Classic mode's audio hub. The instance plays sound effects and voices on its shared 3D source;
/// the static EffectsAudio and VoiceAudio are the two shared 2D sources, played through Play2DAudio.
/// </summary>
public class AudioManager : MonoBehaviour {
	// Our singleton (yay) instance
	public static AudioManager s_Instance;
	
	public static AudioSource EffectsAudio;
	public static AudioSource VoiceAudio;
	
	public AudioManager_Audio3DConfig audio3DConfig = new AudioManager_Audio3DConfig();
	
	private AudioSource audio3D;
	
	public void Awake() {
		s_Instance = this;
		audio3D = NewSource("Audio3D");
		EffectsAudio = NewSource("EffectsAudio");
		VoiceAudio = NewSource("VoiceAudio");
	}
	
	private AudioSource NewSource(string sourceName) {
		GameObject go = new GameObject(sourceName);
		go.transform.parent = transform;
		return go.AddComponent<AudioSource>();
	}
	
	/// <summary>
	/// Plays clip once on the given 2D source; a null clip is loaded by name from the audio resources.
	/// The flag that callers pass has no effect here.
	/// </summary>
	public static void Play2DAudio(AudioSource source, string clipName, AudioClip clip, bool flag) {
		if( clip == null )
			clip = Resources.Load(OnDemandRemoteResources.RESOURCE_PATH_AUDIO + clipName, typeof(AudioClip)) as AudioClip;
		if( clip == null )
			return;
		source.clip = clip;
		source.Play();
	}
	
	public AudioSource GetAudioSource() {
		return audio3D;
	}
	
	public void Play(AudioClip clip) {
		if( clip == null )
			return;
		audio3D.clip = clip;
		audio3D.Play();
	}
	
	public void Play(AudioClip clip, Vector3 position) {
		audio3D.transform.position = position;
		Play(clip);
	}
	
	public void Play(string clipPath, Vector3 position) {
		Play(Resources.Load(clipPath, typeof(AudioClip)) as AudioClip, position);
	}
	
	public void StopAll() {
		audio3D.Stop();
		EffectsAudio.Stop();
		VoiceAudio.Stop();
	}
	
	/// <summary>
	/// Moves the shared source's pitch to level over 1.5 seconds.
	/// </summary>
	public void ChangePitch(float level) {
		StopCoroutine("RampPitch");
		StartCoroutine("RampPitch", level);
	}
	
	public void ChangePitchInstantly(float level) {
		StopCoroutine("RampPitch");
		audio3D.pitch = level;
	}
	
	private IEnumerator RampPitch(float level) {
		float from = audio3D.pitch;
		for( float t = 0.0f; t < 1.5f; t += Time.deltaTime ) {
			audio3D.pitch = from + (level - from) * t / 1.5f;
			yield return null;
		}
		audio3D.pitch = level;
	}
}

/// <summary>
/// Settings of the shared 3D source.
/// </summary>
public class AudioManager_Audio3DConfig {
	public float minDistance = 1.29f;
}
