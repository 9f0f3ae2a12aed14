using UnityEngine;
using System;

/// <summary>
/// A balloon; BalloonEnter is raised when one appears.
/// </summary>
public class Balloon : MonoBehaviour {
	public static Action BalloonEnter;
	
	void OnEnable() {
		if(BalloonEnter != null)
			BalloonEnter();
	}
}
