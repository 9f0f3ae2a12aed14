using System;

/// <summary>
/// An interval timer's fire.
/// </summary>
public class UltimateTimerEventArgs : EventArgs
{
}
