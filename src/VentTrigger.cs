/*
 * Declares an empty trigger handler, so entering this trigger does nothing here.
 */
using UnityEngine;

public class VentTrigger : MonoBehaviour
{
	
    void OnTriggerEnter( Collider other)
    {
    }
}
