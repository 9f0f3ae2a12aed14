using System;

/// <summary>
/// A timer to add: its delay, name and callback.
/// </summary>
public class utUltimateTimerData
{
    public readonly float delay;
    public readonly string name;
    public readonly Action callback;

    public utUltimateTimerData(float delay, string name, Action callback)
    {
        this.delay = delay;
        this.name = name;
        this.callback = callback;
    }
}
