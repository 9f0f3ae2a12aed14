/*
 * Wraps an utUltimateTimer so a timer can be built and added to its list in one call. Each method
 * returns the new timer, so the caller can later stop it or attach music to it.
 */
using System;

/// <summary>
/// Adds named timers to an ultimate timer.
/// </summary>
public class utComponentContainer
{
    public utUltimateTimer ultimateTimer;

    public static utComponentContainer GetContainer(utUltimateTimer ultimateTimer)
    {
        utComponentContainer container = new utComponentContainer();
        container.ultimateTimer = ultimateTimer;
        return container;
    }

    public utTimer AddTimer(string name, float delay, bool repeat, Action callback)
    {
        return AddTimer(name, delay, repeat, false, callback);
    }

    public utTimer AddTimer(string name, float delay, bool repeat, bool ignorePause, Action callback)
    {
        utTimer timer = new utTimer(name, delay, repeat, ignorePause, callback);
        ultimateTimer.timers.Add(timer);
        return timer;
    }

    public utIntervalTimer AddIntervalTimer(string name, float[] interval, bool repeat, EventHandler<UltimateTimerEventArgs> onInterval)
    {
        // Redraw is fixed to true here, so each repeat draws a fresh delay between interval[0] and
        // interval[1]. Interval needs at least two entries.
        utIntervalTimer timer = new utIntervalTimer(name, interval, repeat, true, onInterval, null);
        ultimateTimer.timers.Add(timer);
        return timer;
    }

    public utIntervalTimer AddIntervalTimer(string name, float[] interval, bool repeat, Action<int[]> onInterval, bool redraw)
    {
        // Only the index callback is set. On each fire it receives 0 to interval.Length - 1, for
        // example {0, 1} for two bounds.
        utIntervalTimer timer = new utIntervalTimer(name, interval, repeat, redraw, null, onInterval);
        ultimateTimer.timers.Add(timer);
        return timer;
    }
}
