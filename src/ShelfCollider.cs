/*
 * Declares an empty collision handler, so contacts with this object do nothing here.
 */
using UnityEngine;

public class ShelfCollider : MonoBehaviour
{
	void OnCollisionEnter( Collision other )
	{
	}
}
