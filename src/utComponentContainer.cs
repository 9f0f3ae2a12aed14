using System;

/// <summary>
/// Adds named timers to an ultimate timer.
/// </summary>
public class utComponentContainer
{
    readonly utUltimateTimer ultimateTimer;

    utComponentContainer(utUltimateTimer ultimateTimer)
    {
        this.ultimateTimer = ultimateTimer;
    }

    public static utComponentContainer GetContainer(utUltimateTimer ultimateTimer)
    {
        return new utComponentContainer(ultimateTimer);
    }

    public utTimer AddTimer(string name, float delay, bool repeat, Action callback)
    {
        return AddTimer(name, delay, repeat, false, callback);
    }

    public utTimer AddTimer(string name, float delay, bool repeat, bool ignorePause, Action callback)
    {
        return ultimateTimer.Add(new utTimer(name, delay, repeat, ignorePause, callback));
    }

    public utIntervalTimer AddIntervalTimer(string name, float[] interval, bool repeat, EventHandler<UltimateTimerEventArgs> onInterval)
    {
        return ultimateTimer.Add(new utIntervalTimer(name, interval, repeat, true, onInterval, null));
    }

    public utIntervalTimer AddIntervalTimer(string name, float[] interval, bool repeat, Action<int[]> onInterval, bool redraw)
    {
        return ultimateTimer.Add(new utIntervalTimer(name, interval, repeat, redraw, null, onInterval));
    }
}
