/*
 * Other components register spawn callbacks through SubscribeSpawnNextLime. On each fire of a
 * repeating interval timer, set up in Start, one callback is picked at random and called with 1.
 * While the list is empty, fires do nothing.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Asks one of the subscribed limes for another lime at random intervals.
/// </summary>
public class Mode_Zen_LimeRandomizer : MonoBehaviour
{
    public static Mode_Zen_LimeRandomizer s_Instance;

    /// <summary>
    /// These are the lower and upper bounds of the random wait between fires. Start hands both
    /// bounds to the timer.
    /// </summary>
    public float[] limeInterval = new float[] { 5, 10 };

    readonly List<Action<int>> limes = new List<Action<int>>();

    void Awake()
    {
        s_Instance = this;
    }

    void Start()
    {
        Game.ComponentUltimateTimer(gameObject).AddIntervalTimer("Zen.LimeInterval", limeInterval, true, (sender, e) =>
        {
            if (limes.Count > 0)
                limes[UnityEngine.Random.Range(0, limes.Count)](1);
        });
    }

    public void SubscribeSpawnNextLime(Action<int> spawnNextLime)
    {
        limes.Add(spawnNextLime);
    }
}
