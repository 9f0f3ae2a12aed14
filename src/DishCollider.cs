/*
 * Any collision with this object shakes the camera through Kitchen.DishHit.
 */
using UnityEngine;

public class DishCollider : MonoBehaviour {
	
	void OnCollisionEnter ( Collision other ) {
		Kitchen.s_Instance.DishHit();
	}
}
