using UnityEngine;
using System;

/// <summary>
/// A cabinet buddy that catches the fruit; the buddy that catches it becomes the instance and
/// OrangeBuddy is raised.
/// </summary>
public class BuddyCatch : MonoBehaviour {
	public static BuddyCatch s_Instance;
	public static Action OrangeBuddy;
	
	public int buddyID;
	
	void OnTriggerEnter(Collider other) {
		s_Instance = this;
		if(OrangeBuddy != null)
			OrangeBuddy();
	}
}
