using UnityEngine;
using System;
using System.Collections;

/// <summary>
/// Moves its object from one point to another over a time (again and again when looping), and
/// raises MoveToDone at the end of each move.
/// </summary>
public class MoveToPosition : MonoBehaviour {
	public Action MoveToDone;
	
	public void Initialize(Vector3 from, Vector3 to, float time, bool loop) {
		StopAllCoroutines();
		StartCoroutine(Move(from, to, time, loop));
	}
	
	private IEnumerator Move(Vector3 from, Vector3 to, float time, bool loop) {
		do {
			for(float t = 0.0f; t < time; t += Time.deltaTime) {
				transform.position = from + (to - from) * (t / time);
				yield return null;
			}
			transform.position = to;
			if(MoveToDone != null)
				MoveToDone();
		} while(loop);
	}
}
