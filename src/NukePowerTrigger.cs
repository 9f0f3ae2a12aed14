using UnityEngine;
using System.Collections;

/// <summary>
/// Sends the micro-out animation on the first trigger entry and fires NukeBomb.nukeBombUsed 6
/// seconds later.
/// </summary>
public class NukePowerTrigger : MonoBehaviour {
    
    private bool isActive = true;
    public GameObject micro;
	
	
    void OnTriggerEnter( Collider other)
    {
       if( !isActive )
           return;
       isActive = false; 
       micro.animation.Stop();
       micro.animation.wrapMode = WrapMode.ClampForever;
       micro.animation.Play("NukeMicroOut");
       StartCoroutine( EmptyPowerTrigger( 6f ) );
    }
    
    private IEnumerator EmptyPowerTrigger( float theDelay )
    {
        yield return new WaitForSeconds( theDelay );
        
        if( NukeBomb.nukeBombUsed != null )
            NukeBomb.nukeBombUsed();
    }
}
