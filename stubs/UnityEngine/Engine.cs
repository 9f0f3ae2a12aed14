// Stand-in for the Unity engine (UnityEngine, Unity 4 API): the scene, the frame loop, engine messages
// found by reflection, coroutines, instantiate and destroy. Not part of Unity's API: Engine is the one
// static entry that the host (the example, a test) uses to run frames as the player would.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static readonly List<Coroutine> routines = new List<Coroutine>();
        internal static readonly List<AudioSource> delayedSounds = new List<AudioSource>();
        internal static int frameCount;
        static readonly Dictionary<(Type, string), MethodInfo[]> methodCache = new Dictionary<(Type, string), MethodInfo[]>();

        /// <summary>Raised whenever an AudioSource starts a clip (a delayed one when its delay is over),
        /// so the host can show what is heard.</summary>
        public static event Action<AudioSource> SoundPlayed;

        internal static void Heard(AudioSource source) { SoundPlayed?.Invoke(source); }

        /// <summary>One frame: time moves on by deltaTime, Start then Update run, coroutines resume,
        /// destroyed objects go.</summary>
        public static void Frame(float deltaTime)
        {
            frameCount++;
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            foreach (AudioSource a in delayedSounds.ToArray())
                if (a.startTime <= Time.time + 0.0001f) { delayedSounds.Remove(a); Heard(a); }
            List<Behaviour> live = Behaviours();
            foreach (Behaviour b in live)
                if (Runs(b) && !b.started) { b.started = true; Call(b, "Start"); }
            // Only Start and Update are called in the frame; Unity also calls FixedUpdate,
            // LateUpdate and OnGUI, which never run here.
            foreach (Behaviour b in live)
                if (Runs(b) && b.started) Call(b, "Update");
            foreach (Coroutine r in routines.ToArray())
            {
                if (r.done) continue;
                if (!r.owner || !r.owner.gameObject.activeInHierarchy) { r.done = true; continue; }
                if (frameCount < r.resumeFrame || Time.time + 0.0001f < r.waitUntil || (r.waitFor != null && !r.waitFor.done)) continue;
                Step(r);
            }
            routines.RemoveAll(r => r.done);
            FinishDestroys();
        }

        /// <summary>Runs frames of the given step for the given number of seconds.</summary>
        public static void Run(float seconds, float step = 1.0f / 30.0f)
        {
            int frames = (int)Math.Round(seconds / step);
            for (int i = 0; i < frames; i++) Frame(step);
        }

        /// <summary>Unloads the scene: every object is destroyed (OnDisable and OnDestroy run) and the
        /// clock starts again from zero.</summary>
        public static void Reset()
        {
            foreach (GameObject go in scene.ToArray()) if (go.transform.parent == null) destroyQueue.Add(go);
            FinishDestroys();
            scene.Clear();
            routines.Clear();
            delayedSounds.Clear();
            Time.time = 0;
            Time.deltaTime = 0;
            frameCount = 0;
        }

        static bool Runs(Behaviour b) { return b && b.enabled && b.gameObject.activeInHierarchy; }

        static List<Behaviour> Behaviours()
        {
            var list = new List<Behaviour>();
            foreach (GameObject go in scene.ToArray())
                if (go && go.activeInHierarchy)
                    foreach (Component c in go.components.ToArray())
                        if (c is Behaviour b) list.Add(b);
            return list;
        }

        internal static MethodInfo[] Methods(Type type, string name)
        {
            if (methodCache.TryGetValue((type, name), out MethodInfo[] found)) return found;
            var list = new List<MethodInfo>();
            for (Type t = type; t != null && t != typeof(Component); t = t.BaseType)
                list.AddRange(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(m => m.Name == name && !m.IsGenericMethod && !list.Any(o => o.GetBaseDefinition() == m.GetBaseDefinition())));
            return methodCache[(type, name)] = list.ToArray();
        }

        static object Invoke(Component target, MethodInfo m, object[] args)
        {
            try
            {
                object result = m.Invoke(target, args);
                // Any call whose method returns an IEnumerator starts it as a coroutine here,
                // Awake and Update included, though Unity runs neither of those as a coroutine.
                if (result is IEnumerator e && target is MonoBehaviour mb) StartRoutine(mb, e, null);
                return result;
            }
            catch (TargetInvocationException ex)
            {
                Console.Error.WriteLine(ex.InnerException);
                return null;
            }
        }

        /// <summary>An engine callback (Awake, Start, Update, OnEnable...) with no arguments.</summary>
        internal static void Call(Component target, string name)
        {
            foreach (MethodInfo m in Methods(target.GetType(), name))
                if (m.GetParameters().Length == 0) { Invoke(target, m, null); return; }
        }

        /// <summary>SendMessage: the named method, public or private, on every behaviour of the object.</summary>
        internal static void Send(GameObject go, string name, bool hasValue, object value)
        {
            if (!go || !go.activeInHierarchy) return;
            foreach (Component c in go.components.ToArray())
            {
                if (!(c is MonoBehaviour) || !c) continue;
                MethodInfo[] candidates = Methods(c.GetType(), name);
                MethodInfo m = null;
                if (hasValue)
                    m = candidates.FirstOrDefault(x => x.GetParameters().Length == 1 && Accepts(x.GetParameters()[0].ParameterType, value));
                if (m == null)
                    m = candidates.FirstOrDefault(x => x.GetParameters().Length == 0);
                // A message with no matching method on the object passes without notice, while
                // Unity's SendMessage by default logs an error when a message has no receiver.
                if (m != null) Invoke(c, m, m.GetParameters().Length == 1 ? new[] { value } : null);
            }
        }

        static bool Accepts(Type type, object value)
        {
            return value == null ? !type.IsValueType : type.IsInstanceOfType(value);
        }

        internal static void Wake(Behaviour b)
        {
            if (!b.awoken) { b.awoken = true; Call(b, "Awake"); }
            if (b.enabled && b.gameObject.activeInHierarchy && !b.destroyed) Call(b, "OnEnable");
        }

        internal static void ActivationChanged(List<(GameObject go, bool wasActive)> before)
        {
            foreach ((GameObject go, bool wasActive) in before)
            {
                bool now = go.activeInHierarchy;
                if (now == wasActive) continue;
                foreach (Component c in go.components.ToArray())
                {
                    if (!(c is Behaviour b)) continue;
                    if (now) Wake(b);
                    else
                    {
                        if (b.enabled) Call(b, "OnDisable");
                        foreach (Coroutine r in routines) if (r.owner == b) r.done = true;
                    }
                }
            }
        }

        internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator routine, string name)
        {
            if (routine == null) return null;
            var r = new Coroutine { owner = owner, routine = routine, name = name };
            routines.Add(r);
            Step(r);
            return r;
        }

        static void Step(Coroutine r)
        {
            try
            {
                if (!r.routine.MoveNext()) { r.done = true; return; }
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine(ex);
                r.done = true;
                return;
            }
            object y = r.routine.Current;
            r.resumeFrame = frameCount + 1;
            r.waitUntil = y is WaitForSeconds w ? Time.time + w.seconds : 0;
            r.waitFor = y as Coroutine;
        }

        static void FinishDestroys()
        {
            while (destroyQueue.Count > 0)
            {
                Object[] batch = destroyQueue.ToArray();
                destroyQueue.Clear();
                foreach (Object o in batch)
                {
                    if (o.destroyed) continue;
                    if (o is GameObject go)
                    {
                        foreach (Transform t in go.transform.SelfAndDescendants().ToArray())
                        {
                            foreach (Component c in t.gameObject.components.ToArray()) Kill(c);
                            t.gameObject.destroyed = true;
                            scene.Remove(t.gameObject);
                        }
                        if (go.transform.parentTransform != null) go.transform.parentTransform.children.Remove(go.transform);
                    }
                    else if (o is Component c)
                    {
                        Kill(c);
                        c.gameObject.components.Remove(c);
                    }
                    else o.destroyed = true;
                }
            }
        }

        static void Kill(Component c)
        {
            if (c.destroyed) return;
            if (c is Behaviour b)
            {
                if (b.enabled && b.awoken && b.gameObject.activeInHierarchy) Call(b, "OnDisable");
                if (b.awoken) Call(b, "OnDestroy");
                foreach (Coroutine r in routines) if (r.owner == b) r.done = true;
            }
            c.destroyed = true;
        }

        /// <summary>Object.Instantiate: a copy of the whole object with its children and components;
        /// references inside the copy point at the copy, as in Unity.</summary>
        internal static Object Clone(Object original)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject root = CloneTree(source, null, map);
            root.name = source.name + "(Clone)";
            root.transform.localPosition = source.transform.position;
            root.transform.localRotation = source.transform.rotation;
            foreach (Object copy in map.Values)
                if (copy is Component c && !(c is Transform)) Remap(c, map);
            foreach (Transform t in root.transform.SelfAndDescendants().ToArray())
                if (t.gameObject.activeInHierarchy)
                    foreach (Component c in t.gameObject.components.ToArray())
                        if (c is Behaviour b) Wake(b);
            return map[original];
        }

        static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.name) { layer = source.layer, tag = source.tag };
            go.activeSelf = source.activeSelf;
            map[source] = go;
            go.transform.localPosition = source.transform.localPosition;
            go.transform.localRotation = source.transform.localRotation;
            go.transform.localScale = source.transform.localScale;
            map[source.transform] = go.transform;
            if (parent != null) { go.transform.parentTransform = parent; parent.children.Add(go.transform); }
            foreach (Component c in source.components)
            {
                if (c is Transform || c.destroyed) continue;
                // MemberwiseClone copies every field, private and unserialized ones too, whereas
                // Unity's Instantiate copies only serialized fields. It is also shallow, so a list
                // or dictionary field stays shared between the original and the copy, because
                // Remap replaces only fields that hold an Object or an Object array.
                var copy = (Component)typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(c, null);
                if (copy is Behaviour b) { b.awoken = false; b.started = false; }
                copy.Cloned();
                go.Attach(copy);
                map[c] = copy;
            }
            foreach (Transform child in source.transform.children) CloneTree(child.gameObject, go.transform, map);
            return go;
        }

        static void Remap(Component c, Dictionary<Object, Object> map)
        {
            for (Type t = c.GetType(); t != typeof(Object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.Name.Contains("<gameObject>")) continue;
                    object v = f.GetValue(c);
                    if (v is Object o && map.TryGetValue(o, out Object mapped)) f.SetValue(c, mapped);
                    else if (v is Object[] arr && arr.Any(e => e != null && map.ContainsKey(e)))
                    {
                        var copy = (Object[])arr.Clone();
                        for (int i = 0; i < copy.Length; i++)
                            if (copy[i] != null && map.TryGetValue(copy[i], out Object m)) copy[i] = m;
                        f.SetValue(c, copy);
                    }
                }
        }
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal string name;
        internal int resumeFrame;
        internal float waitUntil;
        internal Coroutine waitFor;
        internal bool done;
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
}
