/*
 * Plays one talk clip, loaded by path from Resources, and swaps mouth frames while the shared
 * voice channel is busy. Awake fixes the clip index once: a positive value from
 * ExternalPackageProgressStore wins, otherwise a random entry of voMyTalk.
 */
using UnityEngine;
using System.Collections;

public class OrangeTalk : MonoBehaviour
{
    public PackedSprite mySprite;
    private bool mouthMove = false;
    private AudioClip currAudioClip;
    
    public string[] voMyTalk;
    
    private int adSpecificVOIndex;
    void Awake()
    {
		// Only positive values override, so 0 always means a random pick.
		if( ExternalPackageProgressStore.s_AdSpecificVOIndex > 0 )
		{
			adSpecificVOIndex = ExternalPackageProgressStore.s_AdSpecificVOIndex;
		}
		else 
			adSpecificVOIndex = Random.Range( 0, voMyTalk.Length );
    }
    
    public void PlayVoice()
    {
        StartCoroutine( PlayVoice( 0.2f ) );
    }
    
    IEnumerator PlayVoice( float theDelay )
    {
        mouthMove = true;
        yield return new WaitForSeconds( theDelay );
        
        // Loaded on each call; if the path holds no AudioClip, the as cast yields null.
        currAudioClip =  Resources.Load( voMyTalk[adSpecificVOIndex], typeof( AudioClip ) ) as AudioClip;
        
        AudioManager.Play2DAudio( AudioManager.VoiceAudio, "OrangeInteraction", currAudioClip, false );
        
        while( AudioManager.VoiceAudio.isPlaying )
            yield return null;
        
        mouthMove = false;
    }
    
    void Update()
    {
		// VOPlayed is called every frame while the store index stays positive.
		if( ExternalPackageProgressStore.s_AdSpecificVOIndex > 0 )
		{
			ExternalPackageProgressStore.VOPlayed();	
		}
		if ( mouthMove == true )
        {
            // Only frames 7 and 8 are replaced, with 3 or 4; the sprite stays shown while talking.
            if ( mySprite.CurrentAnimationFrame == 7 || mySprite.CurrentAnimationFrame == 8 )
                mySprite.SetFrame( (int)Random.Range( 3.0f, 4.9f ) );
            		mySprite.renderer.enabled = true;
        }
        else
        {
            // Frame 1 is shown whenever no line is playing.
            mySprite.SetFrame( 1 );
            mySprite.renderer.enabled = true;
        }        
    }
}
