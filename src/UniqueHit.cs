using UnityEngine;

/// <summary>
/// Hit tracking: beenUsedForScoring marks a hit that already scored.
/// </summary>
public class UniqueHit : MonoBehaviour {
	public static bool beenUsedForScoring = false;
}
