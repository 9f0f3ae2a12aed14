using UnityEngine;

/// <summary>
/// The music's timing: seconds per measure, and the intervals a measure is divided into.
/// </summary>
public class TimingManager : MonoBehaviour
{
	public static float SecPerMeasure = 2.0f;
	public const int SPECIAL_INTERVAL_QUARTER = 4;
}
