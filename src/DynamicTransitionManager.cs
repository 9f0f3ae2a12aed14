using UnityEngine;
using System;

/// <summary>
/// Transitions between stages; DynamicTranitionComplete gives the stage that starts.
/// </summary>
public class DynamicTransitionManager : MonoBehaviour
{
	public static Action<int> DynamicTranitionComplete;
}
