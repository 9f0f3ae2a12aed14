/*
 * Animates a talking squash. StartSquash places it behind the board and activates the side's
 * particle emitter; when that emitter has an AnimatePosition, the end-of-smash line waits for its
 * move to finish. PlaySmashEndClip plays the left or right clip from voAfterSmashDialog, and
 * Update swaps mouth frames while it plays.
 */
using UnityEngine;
using System.Collections;

public class Squash : MonoBehaviour
{
    public PackedSprite mySprite;
    public AudioClip[] voAfterSmashDialog;
    public CuttingBoard cuttingBoard;
    
    private Transform myTransform;
    private bool mouthMove = false;

    private AudioClip currAudioClip;

    void Start()
    {
        myTransform = transform;
    }

    public void Update()
    {
        if ( mouthMove == true )
        {
            // Frames 17 to 29 are mouth frames: any of them is replaced by a random one in the
            // same range, since flooring 17.0 to 29.9 gives 17 to 29.
            if ( mySprite.CurrentAnimationFrame == 17 || mySprite.CurrentAnimationFrame == 18 || mySprite.CurrentAnimationFrame == 19 || mySprite.CurrentAnimationFrame == 20 || mySprite.CurrentAnimationFrame == 21 || mySprite.CurrentAnimationFrame == 22 || mySprite.CurrentAnimationFrame == 23 || mySprite.CurrentAnimationFrame == 24 || mySprite.CurrentAnimationFrame == 25 || mySprite.CurrentAnimationFrame == 26 || mySprite.CurrentAnimationFrame == 27 || mySprite.CurrentAnimationFrame == 28 || mySprite.CurrentAnimationFrame == 29 )
                mySprite.SetFrame( Mathf.FloorToInt( UnityEngine.Random.Range( 17.0f, 29.9f ) ) );
                // The sprite stays shown while talking.
                mySprite.renderer.enabled = true;
        }
        else
        {
            mySprite.renderer.enabled = true;
            // Frame 0 is shown whenever no line is playing.
            mySprite.SetFrame( 0 );
        }
    }

    /// <summary>
    /// The squash comes in along forward onto the board: the side's smash, shown, carries it, and
    /// its end-of-smash line follows.
    /// </summary>
    public void StartSquash( GameObject board, ParticleEmitter emitter, Vector3 forward )
    {
        // The side is fixed here by comparing with the left emitter; any other emitter counts as
        // right.
        bool isLeftSide = emitter == cuttingBoard.squashParticleSystemLeft;
        // Placed one forward vector back from the board, so the length of forward sets the
        // distance.
        transform.position = board.transform.position - forward;
        emitter.gameObject.SetActiveRecursively( true );
        AnimatePosition smashAnim = emitter.GetComponent<AnimatePosition>();
        if ( smashAnim != null )
            smashAnim.MoveToPointByMeasure( smashAnim.points.Length - 1, 1.0f, TimingManager.SPECIAL_INTERVAL_QUARTER, () => PlaySmashEndClip( isLeftSide ) );
        else
            PlaySmashEndClip( isLeftSide );
    }

    public void PlaySmashEndClip( bool isLeftSide )
    {
        StartCoroutine( PlaySmashEndClip( 0.2f, isLeftSide ) );
    }

    IEnumerator PlaySmashEndClip( float theDelay, bool isLeftSide )
    {
        mouthMove = true;
        yield return new WaitForSeconds( theDelay );

        if ( isLeftSide == true )
	        AudioManager.Play2DAudio( AudioManager.VoiceAudio, "SquashEnd_Left", voAfterSmashDialog[4], false );
		else AudioManager.Play2DAudio( AudioManager.VoiceAudio, "SquashEnd_Right", voAfterSmashDialog[5], false );
        
        // mouthMove stays true until the shared voice channel is silent, including other voice
        // clips.
        while( AudioManager.VoiceAudio.isPlaying )
            yield return null;
        
        mouthMove = false;
    }
}
