// Stand-in for the Unity engine (UnityEngine, Unity 4 API): objects, game objects and components.
// A plain replacement so the game's scripts run here; only the members the scripts use.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }
        internal bool destroyed;

        // Unity's fake null: a destroyed object compares equal to null and is false.
        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
        public static bool operator ==(Object a, Object b) { return IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b); }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !IsNull(o); }

        public static Object Instantiate(Object original) { return Engine.Clone(original); }
        public static void Destroy(Object obj) { if (obj) Engine.destroyQueue.Add(obj); }

        public static Object FindObjectOfType(Type type)
        {
            Object[] found = FindObjectsOfType(type);
            return found.Length > 0 ? found[0] : null;
        }

        public static Object[] FindObjectsOfType(Type type)
        {
            var list = new List<Object>();
            foreach (GameObject go in Engine.scene.ToArray())
                if (go && go.activeInHierarchy)
                    foreach (Component c in go.components)
                        if (type.IsInstanceOfType(c)) list.Add(c);
            Array result = Array.CreateInstance(type, list.Count);
            for (int i = 0; i < list.Count; i++) result.SetValue(list[i], i);
            return (Object[])result;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelf = true;
        public int layer { get; set; }
        public string tag { get; set; } = "Untagged";
        public Transform transform { get; private set; }

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            Attach(transform);
            Engine.scene.Add(this);
        }

        internal void Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
            if (c is Transform t) transform = t;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            Attach(c);
            if (activeInHierarchy && c is Behaviour b) Engine.Wake(b);
            return c;
        }

        public T GetComponent<T>() where T : Component
        {
            foreach (Component c in components)
                if (c is T t && !c.destroyed) return t;
            return null;
        }

        public bool active { get { return activeSelf; } set { SetActive(value); } }

        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            var before = new List<(GameObject, bool)>();
            foreach (Transform t in transform.SelfAndDescendants()) before.Add((t.gameObject, t.gameObject.activeInHierarchy));
            activeSelf = value;
            Engine.ActivationChanged(before);
        }

        public void SetActiveRecursively(bool state)
        {
            var before = new List<(GameObject, bool)>();
            foreach (Transform t in transform.SelfAndDescendants()) before.Add((t.gameObject, t.gameObject.activeInHierarchy));
            foreach (Transform t in transform.SelfAndDescendants()) t.gameObject.activeSelf = state;
            Engine.ActivationChanged(before);
        }

        public Animation animation { get { return GetComponent<Animation>(); } }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public Collider collider { get { return GetComponent<Collider>(); } }

        public static GameObject Find(string name)
        {
            foreach (GameObject go in Engine.scene)
                if (go && go.name == name && go.activeInHierarchy) return go;
            return null;
        }

        public void SendMessage(string methodName) { Engine.Send(this, methodName, false, null); }
        public void SendMessage(string methodName, object value) { Engine.Send(this, methodName, true, value); }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        internal virtual void Cloned() { }
        public Transform transform { get { return gameObject.transform; } }
        /// <summary>
        /// This stub only lets the tag be read, while Unity's Component.tag can also be set.
        /// </summary>
        public string tag { get { return gameObject.tag; } }
        public Animation animation { get { return GetComponent<Animation>(); } }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }
        public Collider collider { get { return GetComponent<Collider>(); } }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }

        public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }

        public T[] GetComponentsInChildren<T>() where T : Component { return GetComponentsInChildren<T>(false); }

        public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component
        {
            var list = new List<T>();
            foreach (Transform t in transform.SelfAndDescendants())
                if (includeInactive || t.gameObject.activeInHierarchy)
                    foreach (Component c in t.gameObject.components)
                        if (c is T found && !c.destroyed) list.Add(found);
            return list.ToArray();
        }

        public void SendMessage(string methodName, object value) { gameObject.SendMessage(methodName, value); }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;
        internal bool awoken, started;

        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                if (gameObject != null && gameObject.activeInHierarchy)
                {
                    if (value) Engine.Wake(this); else Engine.Call(this, "OnDisable");
                }
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartRoutine(this, routine, null); }

        // Only a method that returns IEnumerator starts, as in Unity; a void method is refused.
        public Coroutine StartCoroutine(string methodName, object value)
        {
            foreach (MethodInfo m in Engine.Methods(GetType(), methodName))
                if (typeof(IEnumerator).IsAssignableFrom(m.ReturnType) && m.GetParameters().Length == 1)
                    return Engine.StartRoutine(this, (IEnumerator)m.Invoke(this, new[] { value }), methodName);
            Console.Error.WriteLine("Coroutine '" + methodName + "' couldn't be started!");
            return null;
        }

        public void StopCoroutine(string methodName)
        {
            foreach (Coroutine r in Engine.routines)
                if (r.owner == this && r.name == methodName) r.done = true;
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine r in Engine.routines)
                if (r.owner == this) r.done = true;
        }
    }

    public class Transform : Component
    {
        internal Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        Vector3 localPos;
        Quaternion localRot = Quaternion.identity;
        Vector3 localScl = new Vector3(1, 1, 1);

        public Vector3 localPosition { get { return localPos; } set { localPos = value; } }
        public Quaternion localRotation { get { return localRot; } set { localRot = value; } }
        public Vector3 localScale { get { return localScl; } set { localScl = value; } }

        public Vector3 localEulerAngles
        {
            get { return localRot.eulerAngles; }
            set { localRot = Quaternion.Euler(value.x, value.y, value.z); }
        }

        public Vector3 position
        {
            get { return parentTransform == null ? localPos : parentTransform.TransformPoint(localPos); }
            set { localPos = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return parentTransform == null ? localRot : parentTransform.rotation * localRot; }
            set { localRot = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
        }

        internal Vector3 lossyScale
        {
            get { return parentTransform == null ? localScl : Vector3.Scale(parentTransform.lossyScale, localScl); }
        }

        public Vector3 forward { get { return rotation * new Vector3(0, 0, 1); } }
        public Vector3 right { get { return rotation * new Vector3(1, 0, 0); } }
        public Vector3 up { get { return rotation * new Vector3(0, 1, 0); } }

        // Setting the parent keeps the world position, rotation and scale, as Unity does.
        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                Vector3 pos = position, scale = lossyScale;
                Quaternion rot = rotation;
                if (parentTransform != null) parentTransform.children.Remove(this);
                parentTransform = value;
                if (value != null) value.children.Add(this);
                position = pos;
                rotation = rot;
                Vector3 ps = value == null ? new Vector3(1, 1, 1) : value.lossyScale;
                localScl = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
            }
        }

        static float Div(float a, float b) { return b == 0 ? a : a / b; }

        public Transform GetChild(int index) { return children[index]; }

        public void Translate(Vector3 translation) { position = position + rotation * translation; }

        internal Vector3 TransformPoint(Vector3 p)
        {
            return position + rotation * Vector3.Scale(lossyScale, p);
        }

        internal Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 s = lossyScale, q = Quaternion.Inverse(rotation) * (p - position);
            return new Vector3(Div(q.x, s.x), Div(q.y, s.y), Div(q.z, s.z));
        }

        internal IEnumerable<Transform> SelfAndDescendants()
        {
            yield return this;
            foreach (Transform c in children.ToArray())
                foreach (Transform d in c.SelfAndDescendants()) yield return d;
        }
    }

    public sealed class HideInInspector : Attribute { }
}
