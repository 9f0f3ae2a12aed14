using UnityEngine;
using System;

/// <summary>
/// A blender cup. A fruit that enters is told which cup it hit, then BlenderEnter gives the fruit's
/// name and whether it was a bank shot (it had hit another cup first).
/// </summary>
public class BlenderBase : MonoBehaviour {
	public static Action<string, bool> BlenderEnter;
	
	void OnTriggerEnter(Collider other) {
		Fruit fruit = other.GetComponent<Fruit>();
		if(fruit == null)
			return;
		bool isBankShot = fruit.lastHit != "" && fruit.lastHit != name;
		fruit.gameObject.SendMessage("CupHit", name);
		if(BlenderEnter != null)
			BlenderEnter(fruit.name, isBankShot);
	}
}
