using UnityEngine;
using System.Collections;

/// <summary>
/// Sends the micro-out animation on any trigger entry and fires NukeBomb.nukeBombUsed 6 seconds
/// later.
/// </summary>
public class NukePowerTrigger : MonoBehaviour {
    
    private bool isActive = true;
    public GameObject micro;
	
	
    void OnTriggerEnter( Collider other)
    {
       isActive = false; 
       micro.animation.Stop();
       micro.animation.wrapMode = WrapMode.ClampForever;
       micro.animation.Play("NukeMicroOut");
       // isActive is not checked, so each entry during those 6 seconds queues another delayed
       // nukeBombUsed call.
       StartCoroutine( EmptyPowerTrigger( 6f ) );
    }
    
    private IEnumerator EmptyPowerTrigger( float theDelay )
    {
        yield return new WaitForSeconds( theDelay );
        
        if( NukeBomb.nukeBombUsed != null )
            NukeBomb.nukeBombUsed();
    }
}
