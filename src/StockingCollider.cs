/*
 * Declares an empty collision handler, so contacts with this collider do nothing here.
 */
using UnityEngine;

public class StockingCollider : MonoBehaviour
{
    private bool isActive;
    
    void OnCollisionEnter( Collision other )
    {
    }
}
