/*
 * Scrolls a fruit left at 0.6 units per second once StartMovement runs, wraps it back to the start
 * x on reaching -15 and shows it only at x of -7 or less. PlayVoice loads a random talk clip by
 * path, and Update swaps mouth frames while it plays.
 */
using UnityEngine;
using System.Collections;

public class ParadeFruit : MonoBehaviour
{
    private Transform myTrans;
    private bool isActive = false;
    private float resetXPos = 0.0f;
    
    public PackedSprite mySprite;
    private bool mouthMove = false;
    private AudioClip currAudioClip;
    public string[] voMyTalk;
    
    private bool started = false;
    
	void Start()
    {
        myTrans = transform;
        
        
	}
    
    public void StartMovement( Vector3 theStartPos )
    {
        // Only x is stored; y and z keep their current values on each wrap.
        resetXPos = theStartPos.x;        
        isActive = started = true;
    }
    
    public void StopMovement()
    {
        // Stopping freezes position; the visibility and wrap checks in Update still run.
        isActive = started = false;
    }

	public void PlayVoice()
	{
        StartCoroutine( PlayVoice( 0.01f ) );
	}
    
    IEnumerator PlayVoice( float theDelay )
    {
        mouthMove = true;
        yield return new WaitForSeconds( theDelay );
        
        // Max is Length minus 0.0001, so the floored index stays below Length even though float
        // Random.Range can return its max: with 4 paths, 0 to 3.9999 gives 0 to 3.
        currAudioClip =  Resources.Load( voMyTalk[Mathf.FloorToInt( Random.Range( 0.0f, voMyTalk.Length - 0.0001f ) )], typeof( AudioClip ) ) as AudioClip;
        AudioManager.Play2DAudio( AudioManager.VoiceAudio, "ParadeFruit", currAudioClip, false );
        
        while( AudioManager.VoiceAudio.isPlaying )
            yield return null;
        
        mouthMove = false;
    }
    
	void Update ()
    {
        // From x = -5 the fruit takes about 3.3 s to reach -7 and show, and about 16.7 s to reach
        // -15 and wrap.
        if ( started )
	    	myTrans.localPosition += new Vector3( -Time.deltaTime * 0.6f, 0.0f, 0.0f);
        
        if ( myTrans.localPosition.x > -7.0f )
            renderer.enabled = false;
        else
            renderer.enabled = true;
        
        if ( myTrans.localPosition.x <= -15.0f )
            myTrans.localPosition = new Vector3( resetXPos, myTrans.localPosition.y, myTrans.localPosition.z );
        
        if ( mouthMove == true )
        {
            // Only frames 7 and 8 are swapped, for frame 3 or 4, since casting 3.0 to 4.9
            // truncates.
            if ( mySprite.CurrentAnimationFrame == 7 || mySprite.CurrentAnimationFrame == 8 )
                mySprite.SetFrame( (int)Random.Range( 3.0f, 4.9f ) );
        }
        else
            mySprite.SetFrame( 1 );
	}
}
