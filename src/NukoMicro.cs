using UnityEngine;
using System;

/// <summary>
/// The microwave's nuke character; mouthMove makes the orange talk when the nuke cooks.
/// </summary>
public class NukoMicro : MonoBehaviour {
	public static Action mouthMove;
}
