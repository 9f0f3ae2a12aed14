using UnityEngine;
using System;

/// <summary>
/// Classic mode's board systems: the debug switch, the shutdown of the board systems (by zone, -1
/// for all) and the cabinet opening.
/// </summary>
public class BoardManager : MonoBehaviour
{
	public static bool DEBUG_SPEW = false;
	public static Action<int> ShutdownSystem;
	public static Action CabinetOpened;
}
