using UnityEngine;

/// <summary>
/// Makes fruit and the orange speak, and sets the fruit's voice volume.
/// </summary>
public static class FruitRandomizer
{
    /// <summary>
    /// The clip plays from the speaker after the delay and the mouth moves while it plays; a speaker
    /// already talking is not cut off unless interrupt is set.
    /// </summary>
    public static void FruitSpeak(string venue, AudioClip clip, GameObject speaker, bool interrupt, float delay, PackedSprite mouth)
    {
        AudioSource source = speaker.GetComponent<AudioSource>();
        if (!interrupt && source != null && source.isPlaying)
            return;
        utSimpleAudioManager.instance.Speak(clip, speaker, 1.0f, delay, 0.0f, 1.0f, 1.0f, mouth);
    }

    public static void FruitAudioManager(AudioClip clip, GameObject fruit, float level, float time)
    {
        AudioSource source = fruit.GetComponent<AudioSource>();
        if (source != null)
            iTween.AudioTo(fruit, level, source.pitch, time);
    }

    public static void FruitAudioManagerInstantly(AudioClip clip, GameObject fruit, float level)
    {
        AudioSource source = fruit.GetComponent<AudioSource>();
        if (source != null)
            source.volume = level;
    }
}
