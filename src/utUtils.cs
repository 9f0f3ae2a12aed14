using System;
using System.Collections.Generic;

/// <summary>
/// Timer helpers.
/// </summary>
public static class utUtils
{
    /// <summary>
    /// Adds the timer only when no timer of that name is pending.
    /// </summary>
    public static void AddUniqueTimer(utUltimateTimer ultimateTimer, string name, float delay, bool repeat, Action callback)
    {
        if (!ultimateTimer.timers.Exists(t => t.name == name && !t.done))
            ultimateTimer.timers.Add(new utTimer(name, delay, repeat, false, callback));
    }

    /// <summary>
    /// Keys 0 to count - 1, each true.
    /// </summary>
    public static void SetContentsTrue(Dictionary<int, bool> contents, int count)
    {
        for (int i = 0; i < count; i++)
            contents[i] = true;
    }
}
