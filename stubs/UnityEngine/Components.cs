// Stand-in for the Unity engine (UnityEngine, Unity 4 API): audio, animation, physics and rendering
// components. Audio and animation keep time on the frame clock; physics is not simulated (the host
// delivers OnTriggerEnter and OnCollisionEnter) and nothing is drawn: renderers, materials and cameras
// are plain state.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        public float length { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool _3D, bool stream)
        {
            return new AudioClip { name = name, length = frequency > 0 ? (float)lengthSamples / frequency : 0 };
        }
    }

    /// <summary>Plays its clip for clip.length seconds of frame time, from a delay if given (it counts
    /// as playing through the delay); a looping clip goes on until Stop. Pan and doppler are plain
    /// state.</summary>
    public sealed class AudioSource : Behaviour
    {
        bool playing;
        internal float startTime;

        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public float pitch { get; set; } = 1;
        public float volume { get; set; } = 1;
        public float pan { get; set; }
        public float dopplerLevel { get; set; } = 1;

        public bool isPlaying
        {
            get { return playing && clip != null && (loop || Time.time < startTime + clip.length); }
        }

        public void Play() { PlayDelayed(0); }

        public void PlayDelayed(float delay)
        {
            if (clip == null) return;
            playing = true;
            startTime = Time.time + delay;
            Engine.delayedSounds.Remove(this);
            if (delay > 0) Engine.delayedSounds.Add(this);
            else Engine.Heard(this);
        }

        public void Stop()
        {
            playing = false;
            Engine.delayedSounds.Remove(this);
        }
    }

    public enum WrapMode { Default = 0, ClampForever = 8 }

    public sealed class AnimationState
    {
        internal string name;
        internal float length, startTime;
        internal bool playing;
        internal WrapMode wrap;

        public float speed { get; set; } = 1;
        public float weight { get; set; } = 1;
        public int layer { get; set; }

        internal bool running
        {
            get { return playing && (wrap == WrapMode.ClampForever || (Time.time - startTime) * speed < length); }
        }
    }

    /// <summary>Clips are names with a length that the scene gives (AddClip); a played clip runs for
    /// its length, or on without end under ClampForever.</summary>
    public sealed class Animation : Behaviour
    {
        Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        string firstClip;

        public WrapMode wrapMode { get; set; }

        public AnimationState this[string name]
        {
            get
            {
                if (!states.TryGetValue(name, out AnimationState s))
                    states[name] = s = new AnimationState { name = name };
                return s;
            }
        }

        /// <summary>Scene setup: a clip of this name and length in seconds; the first one added is the
        /// default clip that Play() plays.</summary>
        public void AddClip(string name, float length)
        {
            this[name].length = length;
            if (firstClip == null) firstClip = name;
        }

        internal override void Cloned()
        {
            states = states.ToDictionary(p => p.Key, p => new AnimationState { name = p.Key, length = p.Value.length, speed = p.Value.speed, layer = p.Value.layer });
        }

        public bool Play() { return firstClip != null && Play(firstClip); }

        public bool Play(string name)
        {
            AnimationState s = this[name];
            foreach (AnimationState other in states.Values)
                if (other.layer == s.layer) other.playing = false;
            s.playing = true;
            s.startTime = Time.time;
            s.wrap = wrapMode;
            return true;
        }

        public void CrossFade(string name, float fadeLength) { Play(name); }

        public void Stop() { foreach (AnimationState s in states.Values) s.playing = false; }

        public void Stop(string name) { this[name].playing = false; }

        public bool isPlaying { get { return states.Values.Any(s => s.running); } }

        public bool IsPlaying(string name) { return states.TryGetValue(name, out AnimationState s) && s.running; }
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }

        public Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                    if (t.gameObject.GetComponent<Rigidbody>() is Rigidbody r) return r;
                return null;
            }
        }
    }

    public class BoxCollider : Collider { }

    /// <summary>The contact that the physics engine hands to OnCollisionEnter.</summary>
    public sealed class Collision
    {
    }

    /// <summary>Not simulated: AddForce changes the velocity (mass 1, one 0.02 s physics step) unless
    /// the body is kinematic.</summary>
    public sealed class Rigidbody : Component
    {
        public bool isKinematic { get; set; }
        public Vector3 velocity { get; set; }

        public void AddForce(Vector3 force)
        {
            if (!isKinematic) velocity = velocity + force * 0.02f;
        }
    }

    public class Texture : Object { }

    public sealed class Texture2D : Texture { }

    public class Material : Object
    {
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();

        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
        public Texture mainTexture { get; set; }

        public Color GetColor(string propertyName) { return colors.TryGetValue(propertyName, out Color c) ? c : default(Color); }

        public void SetColor(string propertyName, Color color) { colors[propertyName] = color; }
    }

    /// <summary>Holds one material, which both material and sharedMaterial return.</summary>
    public class Renderer : Component
    {
        Material mat = new Material();

        public bool enabled { get; set; } = true;
        public Material material { get { return mat; } }
        public Material sharedMaterial { get { return mat; } }
    }

    public enum ParticleRenderMode { Billboard = 0, SortedBillboard = 2 }

    public sealed class ParticleRenderer : Renderer
    {
        public ParticleRenderMode particleRenderMode { get; set; }
    }

    public class ParticleEmitter : Component
    {
        public bool emit { get; set; }
    }

    public sealed class ParticleAnimator : Component
    {
        Color[] keys = new Color[5];

        // A copy comes out and must be assigned back, as in Unity.
        public Color[] colorAnimation { get { return (Color[])keys.Clone(); } set { keys = (Color[])value.Clone(); } }
    }

    public sealed class ParticleSystem : Component
    {
        public void Play() { }
    }

    public sealed class Camera : Behaviour
    {
        public Rect rect { get; set; } = new Rect(0, 0, 1, 1);
        public Color backgroundColor { get; set; }

        /// <summary>The first enabled camera tagged MainCamera.</summary>
        public static Camera main
        {
            get { return FindObjectsOfType(typeof(Camera)).Cast<Camera>().FirstOrDefault(c => c.enabled && c.tag == "MainCamera"); }
        }
    }
}
