using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game pad's rumble, and the fruit's spoken responses by layer. There is no pad here, so the
/// last rumble asked for is kept.
/// </summary>
public static class GamepadManager
{
    public static AudioClip[] myZenFruitResponses = new AudioClip[0];
    public static List<int> switchLayersOnStacking = new List<int>();
    public static string lastRumble;

    public static void VibrateRumble(string pattern)
    {
        lastRumble = pattern;
    }

    /// <summary>
    /// Plays count random responses on the fruit, each after a delay of up to maxDelay, unless the
    /// fruit's layer is excluded; returns that layer.
    /// </summary>
    public static int PlayRandomAudio(AudioClip[] responses, GameObject fruit, float volume, float maxDelay, int[] excludedLayers, int count)
    {
        int layer = fruit.layer;
        if (responses.Length == 0 || Array.IndexOf(excludedLayers, layer) >= 0)
            return layer;
        for (int i = 0; i < count; i++)
            utSimpleAudioManager.instance.Speak(responses[UnityEngine.Random.Range(0, responses.Length)], fruit, volume, UnityEngine.Random.Range(0.0f, maxDelay), 0.0f, 1.0f, 1.0f, null);
        return layer;
    }
}
