using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Runs its object's timers on frame time; they stand still while the game is paused.
/// </summary>
public class utUltimateTimer : MonoBehaviour
{
    public List<utTimer> timers = new List<utTimer>();

    public void AddTimer(utUltimateTimerData data)
    {
        timers.Add(new utTimer(data.name, data.delay, false, false, data.callback));
    }

    void Update()
    {
        foreach (utTimer timer in timers.ToArray())
            timer.Tick(Time.deltaTime);
        timers.RemoveAll(t => t.done);
    }
}
