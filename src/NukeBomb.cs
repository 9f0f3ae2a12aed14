using UnityEngine;
using System;

/// <summary>
/// The nuke power-up; nukeBombUsed is raised once its power is spent.
/// </summary>
public class NukeBomb : MonoBehaviour
{
	public static Action nukeBombUsed;
}
