using System;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts on an empty scene at time zero.</summary>
public abstract class SceneTest : IDisposable
{
    protected SceneTest() { Engine.Reset(); }

    public void Dispose() { Engine.Reset(); }

    /// <summary>An inactive object, so inspector fields can be set before Awake, as a scene loads.</summary>
    protected static GameObject Inactive(string name, Transform parent = null)
    {
        var go = new GameObject(name);
        go.SetActive(false);
        if (parent != null) go.transform.parent = parent;
        return go;
    }

    protected static AudioClip Clip(string name, float seconds)
    {
        return AudioClip.Create(name, (int)(seconds * 1000), 1, 1000, false, false);
    }
}
