using UnityEngine;

/// <summary>
/// Lip-syncs the menu orange to the shared audio source. PlayVoice plays a random clip from
/// voMyTalk, and Update runs the mouth animation while that source plays.
/// </summary>
public class MenuOrange : MonoBehaviour {
	
	public PackedSprite mySprite;
	
	private bool mouthMove = false;
	
	private AudioClip currAudioClip;
	
	public string[] voMyTalk;
	
	public void PlayVoice() {
		currAudioClip = Resources.Load(voMyTalk[Random.Range(0, voMyTalk.Length)], typeof(AudioClip)) as AudioClip;
		AudioManager.s_Instance.Play(currAudioClip, transform.position);
		
	}
	
	// Update is called once per frame
	void Update () {
		if( AudioManager.s_Instance.GetAudioSource().isPlaying ) {
			mouthMove = true;
			if( !mySprite.isPlaying ) {
				mySprite.PlayAnim();
			}
		}
		
		// mouthMove makes this reset run once per stop, leaving the sprite on frame 1.
		if( !AudioManager.s_Instance.GetAudioSource().isPlaying && mouthMove ) {
			mouthMove = false;
			mySprite.CurrentFrame = 1;
			mySprite.isPlaying = false;
		}
	}
	
	public void Roll() {
		dbManager.instance.PostMessage("Frog");
	}
}
