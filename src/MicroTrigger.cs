/*
 * Logs a debug message whenever any collider enters this trigger.
 */
using UnityEngine;

public class MicroTrigger : MonoBehaviour {
	
	void OnTriggerEnter(Collider other) {
		Debug.Log("trigger is entered ooooooh yeah");
	}
}
