using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts on an empty scene at time zero, with the same random draws; heard lists
/// the clips played since.</summary>
public abstract class SceneTest : IDisposable
{
    protected readonly List<string> heard = new List<string>();

    protected SceneTest()
    {
        Engine.Reset();
        UnityEngine.Random.seed = 1;
        Engine.SoundPlayed += Heard;
    }

    void Heard(AudioSource source) { heard.Add(source.clip.name); }

    public void Dispose()
    {
        Engine.SoundPlayed -= Heard;
        Engine.Reset();
    }

    /// <summary>An inactive object, so inspector fields can be set before Awake, as a scene loads.</summary>
    protected static GameObject Inactive(string name, Transform parent = null)
    {
        var go = new GameObject(name);
        go.SetActive(false);
        if (parent != null) go.transform.parent = parent;
        return go;
    }

    /// <summary>The classic mode's audio, voice-over and stage services, as the kitchen scene has them.</summary>
    protected static AudioManager ClassicServices()
    {
        var go = new GameObject("Managers");
        go.AddComponent<StateManager>();
        go.AddComponent<VoiceOverVolumeController>();
        dbManager.instance.messages.Clear();
        return go.AddComponent<AudioManager>();
    }

    /// <summary>A sprite with a renderer and one animation of the given frames.</summary>
    protected static PackedSprite Sprite(string name, int frames = 10)
    {
        GameObject go = new GameObject(name);
        go.AddComponent<Renderer>();
        PackedSprite sprite = go.AddComponent<PackedSprite>();
        sprite.animations = new[] { new UVAnimation { name = "Talk", frameCount = frames, framerate = 30, loop = true } };
        return sprite;
    }

    protected static AudioClip Clip(string name, float seconds)
    {
        return AudioClip.Create(name, (int)(seconds * 1000), 1, 1000, false, false);
    }
}
