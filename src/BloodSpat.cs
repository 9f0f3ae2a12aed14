using UnityEngine;

/// <summary>
/// A splatter mark under the cutting board.
/// </summary>
public class BloodSpat : MonoBehaviour {
}
