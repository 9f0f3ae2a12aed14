using UnityEngine;


public class mgr_Audio_BalloonPop : MonoBehaviour {
	// Our singleton (yay) instance
	public static mgr_Audio_BalloonPop s_Instance;

	public GameObject fruitParent;

	private AudioClip currAudioClip;
	
	/// <summary>
	/// The last instance to wake takes the static slot, so a second copy in a scene replaces the
	/// first.
	/// </summary>
	public void Awake() {
		// Register our instance as the 'one true way'
		// (no other instances are allowed to exist at runtime).
		s_Instance = this;
	}


	public void PlayTheme(int theLevel) {
	}
	
	public void FadeOutTheme() {
		// Stops every iTween on this object, including a DuckVol fade already under way.
		iTween.Stop(this.gameObject);
	}
	
	public void LowerAudioLevels() {
		// Without fruitParent or its controller, this does nothing.
		if(fruitParent != null) {
			FXPlayFX.FXPlayFXController fxController = fruitParent.GetComponent<FXPlayFX.FXPlayFXController>();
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
	}
	
	public void DuckVol(float level) {
		// Fades volume to level at pitch 1.0 over half a second.
		iTween.AudioTo(this.gameObject, level, 1.0f, 0.5f);
	}
}
