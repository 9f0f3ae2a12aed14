/*
 * Holds a static reference to itself and fades effect volume on two assigned parent objects
 * through their FXPlayFXController components. LowerAudioLevels and RaiseAudioLevels make the same
 * calls except for the second VolumeOut argument, 0.0 versus 1.0. Each skips a parent that is
 * unassigned or lacks the component. DuckVol and FadeOutTheme act on this object's own audio
 * through iTween.
 */
using UnityEngine;


public class mgr_Audio : MonoBehaviour {
	// Our singleton (yay) instance
	public static mgr_Audio s_Instance;
	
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
		// Cancels every iTween running on this object, such as a DuckVol tween still in progress;
		// it starts no fade of its own.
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
		// Tweens this object's AudioSource volume to level, with pitch 1.0, over half a second.
		iTween.AudioTo(this.gameObject, level, 1.0f, 0.5f);
	}
}
