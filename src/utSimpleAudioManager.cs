using System.Collections;
using UnityEngine;

/// <summary>
/// Zen mode's one-shot player: a clip, or a clip found by name (in its bank, or on a source of that
/// name), plays on the given object's AudioSource with the given volume, delay, pan, pitch and
/// doppler level.
/// </summary>
public class utSimpleAudioManager : MonoBehaviour
{
    public static utSimpleAudioManager instance;

    public AudioClip[] clips = new AudioClip[0];

    void Awake()
    {
        instance = this;
    }

    public void PlayOneShot(AudioClip clip, GameObject target, string venue)
    {
        PlayOneShot(clip, target, venue, 1.0f, 0.0f, 0.0f, 1.0f, 1.0f, false);
    }

    public void PlayOneShot(string clipName, GameObject target, string venue, float volume, float delay)
    {
        PlayOneShot(Find(clipName), target, venue, volume, delay, 0.0f, 1.0f, 1.0f, false);
    }

    /// <summary>
    /// With moveMouth, the target's sprite talks while the clip plays. The one-shot waits out its
    /// delay before it takes the source, so a Stop of that source meanwhile does not cut it.
    /// </summary>
    public void PlayOneShot(AudioClip clip, GameObject target, string venue, float volume, float delay, float pan, float pitch, float dopplerLevel, bool moveMouth)
    {
        PackedSprite[] sprites = target != null && moveMouth ? target.transform.GetComponentsInChildren<PackedSprite>() : new PackedSprite[0];
        StartCoroutine(PlayAfter(delay, clip, target, volume, pan, pitch, dopplerLevel, sprites.Length > 0 ? sprites[0] : null));
    }

    IEnumerator PlayAfter(float delay, AudioClip clip, GameObject target, float volume, float pan, float pitch, float dopplerLevel, PackedSprite mouth)
    {
        if (delay > 0)
            yield return new WaitForSeconds(delay);
        Speak(clip, target, volume, 0.0f, pan, pitch, dopplerLevel, mouth);
    }

    /// <summary>
    /// A speaker's line takes its source at the call and plays after the delay, so the speaker
    /// counts as talking through the delay; the mouth, if any, talks while the line plays.
    /// </summary>
    public void Speak(AudioClip clip, GameObject target, float volume, float delay, float pan, float pitch, float dopplerLevel, PackedSprite mouth)
    {
        if (clip == null || target == null)
            return;
        AudioSource source = target.GetComponent<AudioSource>();
        if (source == null)
            source = target.AddComponent<AudioSource>();
        source.clip = clip;
        source.volume = volume;
        source.pan = pan;
        source.pitch = pitch;
        source.dopplerLevel = dopplerLevel;
        source.loop = false;
        source.PlayDelayed(delay);
        if (mouth != null)
            StartCoroutine(MoveMouth(source, clip, delay, mouth));
    }

    IEnumerator MoveMouth(AudioSource source, AudioClip clip, float delay, PackedSprite mouth)
    {
        if (delay > 0)
            yield return new WaitForSeconds(delay);
        mouth.PlayAnim();
        while (source.isPlaying && source.clip == clip)
            yield return null;
        mouth.isPlaying = false;
        mouth.SetFrame(0);
    }

    AudioClip Find(string clipName)
    {
        foreach (AudioClip clip in clips)
            if (clip != null && clip.name == clipName)
                return clip;
        foreach (AudioSource source in FindObjectsOfType(typeof(AudioSource)))
            if (source.clip != null && (source.name == clipName || source.clip.name == clipName))
                return source.clip;
        return null;
    }
}
