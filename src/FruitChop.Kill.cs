/*
 * Destroys the chopped fruit's object once killTime seconds have passed.
 */
using UnityEngine;
using System.Collections;

public partial class FruitChop : MonoBehaviour {
	private IEnumerator FruitChopKill() {
		yield return new WaitForSeconds(killTime);
		Destroy(gameObject);
	}
}
