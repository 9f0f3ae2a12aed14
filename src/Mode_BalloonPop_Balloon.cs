using UnityEngine;

/// <summary>
/// A balloon of the balloon mode.
/// </summary>
public class Mode_BalloonPop_Balloon : MonoBehaviour {
}
