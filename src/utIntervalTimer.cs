using System;
using UnityEngine;

/// <summary>
/// A timer that fires at a random interval between its two bounds, drawing a new interval for each
/// repeat unless told to keep the first.
/// </summary>
public class utIntervalTimer : utTimer
{
    public float[] bounds;
    public bool redraw;
    public EventHandler<UltimateTimerEventArgs> onInterval;
    public Action<int[]> onIndexes;

    public utIntervalTimer(string name, float[] bounds, bool repeat, bool redraw, EventHandler<UltimateTimerEventArgs> onInterval, Action<int[]> onIndexes)
        : base(name, UnityEngine.Random.Range(bounds[0], bounds[1]), repeat, false, null)
    {
        this.bounds = bounds;
        this.redraw = redraw;
        this.onInterval = onInterval;
        this.onIndexes = onIndexes;
    }

    /// <summary>
    /// The index callback gets the indexes of the interval's bounds.
    /// </summary>
    protected override void Fire()
    {
        if (redraw)
            delay = UnityEngine.Random.Range(bounds[0], bounds[1]);
        if (onInterval != null)
            onInterval(this, new UltimateTimerEventArgs());
        if (onIndexes != null)
        {
            int[] indexes = new int[bounds.Length];
            for (int i = 0; i < indexes.Length; i++)
                indexes[i] = i;
            onIndexes(indexes);
        }
    }
}
