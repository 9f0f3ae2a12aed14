using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A named timer: its callback runs after the delay (again every delay when repeating), with the
/// music added to it.
/// </summary>
public class utTimer
{
    public readonly string name;
    readonly bool repeat;
    readonly bool ignorePause;
    readonly Action callback;
    readonly List<KeyValuePair<float, string[]>> music = new List<KeyValuePair<float, string[]>>();
    internal float remaining;
    internal bool done;
    internal int count;

    public utTimer(string name, float delay, bool repeat, bool ignorePause, Action callback)
    {
        this.name = name;
        this.repeat = repeat;
        this.ignorePause = ignorePause;
        this.callback = callback;
        remaining = delay;
        Delay = delay;
    }

    protected float Delay { get; set; }

    /// <summary>
    /// When the timer fires, the clip of that name plays on the object of that name after the delay.
    /// </summary>
    public void AddPlayMusic(float delay, string clipName, string objectName)
    {
        music.Add(new KeyValuePair<float, string[]>(delay, new[] { clipName, objectName }));
    }

    public void Stop()
    {
        done = true;
    }

    internal void Tick(float deltaTime)
    {
        if (done || (Game.Pause && !ignorePause))
            return;
        remaining -= deltaTime;
        if (remaining > 0)
            return;
        count++;
        foreach (KeyValuePair<float, string[]> m in music)
            utSimpleAudioManager.instance.PlayOneShot(m.Value[0], GameObject.Find(m.Value[1]), SoundVenue.Zen, 1.0f, m.Key);
        Fire();
        if (repeat)
            remaining += Delay;
        else
            done = true;
    }

    protected virtual void Fire()
    {
        if (callback != null)
            callback();
    }
}
