using System.Collections;
using UnityEngine;

/// <summary>
/// Zen mode's one-shot player: a clip, or a clip found by name (in its bank, or on a source of that
/// name), plays on the given object's AudioSource with the given volume, delay and pitch. The
/// engine here has no panning or doppler, so those two settings have no effect.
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
    /// With moveMouth, the target's sprite talks while the clip plays.
    /// </summary>
    public void PlayOneShot(AudioClip clip, GameObject target, string venue, float volume, float delay, float pan, float pitch, float dopplerLevel, bool moveMouth)
    {
        PackedSprite[] sprites = target != null && moveMouth ? target.transform.GetComponentsInChildren<PackedSprite>() : new PackedSprite[0];
        Speak(clip, target, volume, delay, pitch, sprites.Length > 0 ? sprites[0] : null);
    }

    internal void Speak(AudioClip clip, GameObject target, float volume, float delay, float pitch, PackedSprite mouth)
    {
        if (clip == null || target == null)
            return;
        AudioSource source = target.GetComponent<AudioSource>();
        if (source == null)
            source = target.AddComponent<AudioSource>();
        StartCoroutine(Play(source, clip, volume, delay, pitch, mouth));
    }

    IEnumerator Play(AudioSource source, AudioClip clip, float volume, float delay, float pitch, PackedSprite mouth)
    {
        if (delay > 0)
            yield return new WaitForSeconds(delay);
        source.clip = clip;
        source.volume = volume;
        source.pitch = pitch;
        source.loop = false;
        source.Play();
        if (mouth == null)
            yield break;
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
