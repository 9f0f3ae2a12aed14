/*
 * On any collision, starts ClosingDelay with a random wait of 0.5 to 1 second.
 */
using UnityEngine;

public partial class DoorCollider : MonoBehaviour {
	
	bool isActive = true;
	
	void OnCollisionEnter ( Collision other ) {
		float randomDelay = Random.Range(0.5f, 1.0f);
		StartCoroutine(ClosingDelay(randomDelay));
	}
}
