using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A named timer: its callback runs after the delay (again every delay when repeating), with the
/// music added to it.
/// </summary>
public class utTimer
{
    public string name;
    public float delay;
    public float remaining;
    public bool repeat;
    public bool ignorePause;
    public bool done;
    public Action callback;
    List<KeyValuePair<float, string[]>> music = new List<KeyValuePair<float, string[]>>();

    public utTimer(string name, float delay, bool repeat, bool ignorePause, Action callback)
    {
        this.name = name;
        this.delay = delay;
        remaining = delay;
        this.repeat = repeat;
        this.ignorePause = ignorePause;
        this.callback = callback;
    }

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

    public void Tick(float deltaTime)
    {
        if (done || (Game.Pause && !ignorePause))
            return;
        remaining -= deltaTime;
        if (remaining > 0)
            return;
        foreach (KeyValuePair<float, string[]> m in music)
            utSimpleAudioManager.instance.PlayOneShot(m.Value[0], GameObject.Find(m.Value[1]), SoundVenue.Zen, 1.0f, m.Key);
        Fire();
        if (repeat)
            remaining += delay;
        else
            done = true;
    }

    protected virtual void Fire()
    {
        if (callback != null)
            callback();
    }
}
