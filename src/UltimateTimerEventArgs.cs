using System;

/// <summary>
/// An interval timer's fire: its name and how often it has fired.
/// </summary>
public class UltimateTimerEventArgs : EventArgs
{
    public readonly string name;
    public readonly int count;

    public UltimateTimerEventArgs(string name, int count)
    {
        this.name = name;
        this.count = count;
    }
}
