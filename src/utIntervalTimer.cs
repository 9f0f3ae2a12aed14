using System;
using UnityEngine;

/// <summary>
/// A timer that fires at a random interval between its two bounds, drawing a new interval for each
/// repeat unless told to keep the first.
/// </summary>
public class utIntervalTimer : utTimer
{
    readonly float[] bounds;
    readonly bool redraw;
    readonly EventHandler<UltimateTimerEventArgs> onInterval;
    readonly Action<int[]> onIndexes;

    internal utIntervalTimer(string name, float[] bounds, bool repeat, bool redraw, EventHandler<UltimateTimerEventArgs> onInterval, Action<int[]> onIndexes)
        : base(name, UnityEngine.Random.Range(bounds[0], bounds[1]), repeat, false, null)
    {
        this.bounds = bounds;
        this.redraw = redraw;
        this.onInterval = onInterval;
        this.onIndexes = onIndexes;
    }

    /// <summary>
    /// The event handler gets the timer's name and how often it fired; the index callback gets the
    /// indexes of the interval's bounds.
    /// </summary>
    protected override void Fire()
    {
        if (redraw)
            Delay = UnityEngine.Random.Range(bounds[0], bounds[1]);
        if (onInterval != null)
            onInterval(this, new UltimateTimerEventArgs(name, count));
        if (onIndexes != null)
        {
            int[] indexes = new int[bounds.Length];
            for (int i = 0; i < indexes.Length; i++)
                indexes[i] = i;
            onIndexes(indexes);
        }
    }
}
