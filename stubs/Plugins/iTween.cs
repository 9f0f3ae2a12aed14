// Stand-in for iTween, the tweening plug-in: each tween is an iTween component on its object that
// runs over frames, honours "name", "time"/"speed", "islocal", "easetype" and sends its "oncomplete"
// message (to "oncompletetarget", with "oncompleteparams") when done. Written from the game's calls.
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { linear, easeOutCubic }

    string type, tweenName;
    Hashtable args;
    float time, elapsed;
    EaseType ease;
    bool local, stopped;
    Vector3 from, to;
    AudioSource source;
    float fromVolume, fromPitch, toVolume, toPitch;

    public static Hashtable Hash(params object[] args)
    {
        var hash = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) hash[args[i].ToString().ToLower()] = args[i + 1];
        return hash;
    }

    public static void MoveTo(GameObject target, Hashtable args) { Launch(target, "MoveTo", args); }
    public static void MoveBy(GameObject target, Hashtable args) { Launch(target, "MoveBy", args); }
    public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, "ScaleTo", args); }
    public static void ScaleTo(GameObject target, Vector3 scale, float time) { Launch(target, "ScaleTo", Hash("x", scale.x, "y", scale.y, "z", scale.z, "time", time)); }
    public static void AudioTo(GameObject target, float volume, float pitch, float time) { Launch(target, "AudioTo", Hash("volume", volume, "pitch", pitch, "time", time)); }

    public static void Stop(GameObject target)
    {
        foreach (iTween t in On(target)) t.Halt();
    }

    public static void StopByName(string name)
    {
        foreach (iTween t in FindObjectsOfType(typeof(iTween)))
            if (t.tweenName == name) t.Halt();
    }

    static iTween[] On(GameObject go)
    {
        return go.components.OfType<iTween>().Where(t => !t.stopped).ToArray();
    }

    void Halt()
    {
        stopped = true;
        Destroy(this);
    }

    /// <summary>Starts a tween of the given type (MoveTo, MoveBy, ScaleTo, ShakePosition, AudioTo) on
    /// the target; a running tween of the same type there stops.</summary>
    internal static void Launch(GameObject target, string type, Hashtable args)
    {
        foreach (iTween old in On(target))
            if (old.type == type) old.Halt();
        iTween t = target.AddComponent<iTween>();
        t.type = type;
        t.args = args;
        t.tweenName = args["name"] as string;
        t.local = args["islocal"] is bool b && b;
        // A missing easetype, or one given as a string, gives linear here, whereas iTween also
        // parses the ease name from a string and defaults to easeOutExpo.
        t.ease = args["easetype"] is EaseType e ? e : EaseType.linear;
        Transform tr = target.transform;
        switch (type)
        {
            case "MoveTo":
                t.from = t.local ? tr.localPosition : tr.position;
                t.to = new Vector3(Get(args, "x", t.from.x), Get(args, "y", t.from.y), Get(args, "z", t.from.z));
                break;
            case "MoveBy":
                t.from = t.local ? tr.localPosition : tr.position;
                t.to = t.from + new Vector3(Get(args, "x", 0), Get(args, "y", 0), Get(args, "z", 0));
                break;
            case "ShakePosition":
                t.local = true;
                t.from = tr.localPosition;
                t.to = new Vector3(Get(args, "x", 0), Get(args, "y", 0), Get(args, "z", 0));
                break;
            case "ScaleTo":
                t.from = tr.localScale;
                t.to = new Vector3(Get(args, "x", t.from.x), Get(args, "y", t.from.y), Get(args, "z", t.from.z));
                break;
            case "AudioTo":
                t.source = target.GetComponent<AudioSource>();
                if (t.source != null) { t.fromVolume = t.source.volume; t.fromPitch = t.source.pitch; }
                t.toVolume = Get(args, "volume", 1);
                t.toPitch = Get(args, "pitch", 1);
                break;
        }
        // Only time and speed set the timing: delay and looptype are never read, so a tween here
        // starts at once and runs a single pass, where iTween would wait or loop.
        if (args.ContainsKey("time")) t.time = Get(args, "time", 1);
        else if (args.ContainsKey("speed")) t.time = (t.to - t.from).magnitude / Math.Abs(Get(args, "speed", 1));
        else t.time = 1;
    }

    static float Get(Hashtable args, string key, float otherwise)
    {
        return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : otherwise;
    }

    void Update()
    {
        if (stopped) return;
        elapsed += Time.deltaTime;
        float t = time <= 0 ? 1 : Math.Min(1, elapsed / time);
        float e = ease == EaseType.easeOutCubic ? (t - 1) * (t - 1) * (t - 1) + 1 : t;
        Transform tr = transform;
        switch (type)
        {
            case "MoveTo":
            case "MoveBy":
                Vector3 p = from + (to - from) * e;
                if (local) tr.localPosition = p; else tr.position = p;
                break;
            case "ShakePosition":
                float k = t < 1 ? 1 - t : 0;
                tr.localPosition = from + new Vector3(to.x * UnityEngine.Random.Range(-1f, 1f), to.y * UnityEngine.Random.Range(-1f, 1f), to.z * UnityEngine.Random.Range(-1f, 1f)) * k;
                break;
            case "ScaleTo":
                tr.localScale = from + (to - from) * e;
                break;
            case "AudioTo":
                if (source != null)
                {
                    source.volume = fromVolume + (toVolume - fromVolume) * e;
                    source.pitch = fromPitch + (toPitch - fromPitch) * e;
                }
                break;
        }
        if (t < 1) return;
        Halt();
        if (args["oncomplete"] is string message)
        {
            GameObject target = args["oncompletetarget"] as GameObject ?? gameObject;
            if (args.ContainsKey("oncompleteparams")) target.SendMessage(message, args["oncompleteparams"]);
            else target.SendMessage(message);
        }
    }
}

/// <summary>Stand-in for iTween's iTweenEvent: a component holding one tween set up in the scene
/// (its type and values), which Play starts on its object; Reset puts the object back where the
/// first Play found it.</summary>
public class iTweenEvent : MonoBehaviour
{
    public string type = "ShakePosition";
    public Hashtable values = new Hashtable();

    bool played;
    Vector3 restPosition;

    public void Play()
    {
        if (!played) { played = true; restPosition = transform.localPosition; }
        iTween.Launch(gameObject, type, values);
    }

    public void Reset()
    {
        if (played) transform.localPosition = restPosition;
        played = false;
    }
}
