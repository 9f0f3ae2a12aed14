/*
 * On the first collision, waits 0.5 s, then plays a whistle, modulates voice volume, shakes the
 * camera, and stops the modulation 4 s later.
 */
using UnityEngine;
using System.Collections;

public class VentCollider : MonoBehaviour
{
    public bool isActive = true;
    public GameObject myCam;
    
    void OnCollisionEnter( Collision other )
    {
        // isActive is cleared at once, so collisions within the 0.5 s delay start nothing more.
        if ( isActive == true )
        {
            isActive = false;
            StartCoroutine( VentScore( 0.5f ) );
        }
    }
    
    private IEnumerator VentScore( float theDelay )
    {
        yield return new WaitForSeconds( theDelay );
        
        Animation anim = myCam.animation;
        
 		AudioManager.Play2DAudio( AudioManager.EffectsAudio, "VentWhistle", null, false );
		VoiceOverVolumeController.s_Instance.StartModulation( 0.5f, 1.0f, TimingManager.SecPerMeasure * 4.3f );
      
        // ClampForever holds the last frame of the camera shake.
        anim.wrapMode = WrapMode.ClampForever;
        anim.Play("cameraShake");
        // isActive is public, so outside code can set it true again to re-arm the vent.
        isActive = false;

		yield return new WaitForSeconds( 4.0f );

		VoiceOverVolumeController.s_Instance.StopModulation();
   }
}
