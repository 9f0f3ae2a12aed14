/*
 * Registers itself as a static instance on Awake and raises or lowers effect volume on a fruit
 * parent and a blender parent via their FXPlayFXController. Lowering passes 0.0 and raising passes
 * 1.0 as the second VolumeOut argument, with other arguments unchanged. A parent that is null or
 * has no controller is left alone. Its own audio is tweened or halted through iTween.
 */
using UnityEngine;


public class mgr_Audio_Zen : MonoBehaviour {
	// Our singleton (yay) instance
	public static mgr_Audio_Zen s_Instance;
	
	/// <summary>
	/// Either parent may be left unassigned in the Inspector; both volume methods then pass over
	/// it.
	/// </summary>
	public GameObject fruitParent;
	public GameObject blenderParent;
	
	private AudioClip currAudioClip;
	
	public void Awake() {
		// Register our instance as the 'one true way'
		// (no other instances are allowed to exist at runtime).
		s_Instance = this;
	}

	public void PlayTheme(int theLevel) {
	}
	
	public void FadeOutTheme() {
		// Stops all iTweens on this GameObject, which halts a DuckVol tween midway rather than
		// fading anything.
		iTween.Stop(this.gameObject);
	}
	
	public void LowerAudioLevels() {
		if(fruitParent != null) {
			FXPlayFX.FXPlayFXController fxController = fruitParent.GetComponent<FXPlayFX.FXPlayFXController>();
			if(fxController != null) {
				fxController.VolumeOut(0.2f, 0.0f, 0.2f, 0.5f);
			}
		}
		
		if(blenderParent != null) {
			FXPlayFX.FXPlayFXController fxController = blenderParent.GetComponent<FXPlayFX.FXPlayFXController>();
			if(fxController != null) {
				fxController.VolumeOut(0.2f, 0.0f, 0.2f, 0.5f);
			}
		}
	}
	
	public void RaiseAudioLevels() {
		if(fruitParent != null) {
			FXPlayFX.FXPlayFXController fxController = fruitParent.GetComponent<FXPlayFX.FXPlayFXController>();
			if(fxController != null) {
				fxController.VolumeOut(0.2f, 1.0f, 0.2f, 0.5f);
			}
		}
		
		if(blenderParent != null) {
			FXPlayFX.FXPlayFXController fxController = blenderParent.GetComponent<FXPlayFX.FXPlayFXController>();
			if(fxController != null) {
				fxController.VolumeOut(0.2f, 1.0f, 0.2f, 0.5f);
			}
		}
	}
	
	public void DuckVol(float level) {
		// iTween moves the AudioSource volume toward level at pitch 1.0 over 0.5 seconds.
		iTween.AudioTo(this.gameObject, level, 1.0f, 0.5f);
	}
}
