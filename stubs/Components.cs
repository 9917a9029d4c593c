// Stand-in for the Unity engine's built-in components and assets (Animator, Animation,
// AudioSource, ParticleSystem, Renderer, Material, textures, clips, GUITexture, GUIText,
// Rigidbody, Camera). Not Unity itself: they keep state only. Nothing is drawn, played or
// simulated; animation curves that a clip would drive are parameters that the host sets.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Texture : Object { }

    /// <summary>A blank placeholder: only its name tells textures apart.</summary>
    public class Texture2D : Texture
    {
        public Texture2D() { }
        public Texture2D(int width, int height) { }
    }

    /// <summary>A blank placeholder clip.</summary>
    public class AudioClip : Object { }

    public class Material : Object
    {
        public Texture mainTexture { get; set; }
        public Color color { get; set; } = Color.white;
        public Vector2 mainTextureScale { get; set; } = new Vector2(1, 1);
        public Vector2 mainTextureOffset { get; set; }
        public Material() { }
        public Material(Material source)
        {
            name = source.name; mainTexture = source.mainTexture; color = source.color;
            mainTextureScale = source.mainTextureScale; mainTextureOffset = source.mainTextureOffset;
        }
    }

    public class Renderer : Component
    {
        bool on = true;
        Material[] mats = { new Material() };
        public bool enabled { get => on; set => on = value; }
        public Material material { get => mats[0]; set => mats[0] = value; }
        /// <summary>The renderer's own materials; the host sets how many.</summary>
        public Material[] materials { get => mats; set => mats = value; }
    }

    public class GUITexture : Behaviour
    {
        public Texture texture { get; set; }
    }

    public class GUIText : Behaviour
    {
        public string text { get; set; } = "";
    }

    public class AudioSource : Behaviour
    {
        float vol = 1;
        public AudioClip clip { get; set; }
        public float volume { get => vol; set => vol = Mathf.Clamp01(value); }
        public float pitch { get; set; } = 1;
        public float time { get; set; }
        public bool loop { get; set; }
        [NonSerialized] bool playing;
        public bool isPlaying => playing;
        /// <summary>Host: every clip given to PlayOneShot, in order.</summary>
        [NonSerialized] public List<AudioClip> oneShots = new List<AudioClip>();
        public void Play() { playing = true; time = 0; }
        public void Stop() => playing = false;
        public void PlayOneShot(AudioClip clip) => oneShots.Add(clip);
    }

    public class ParticleSystem : Component
    {
        [NonSerialized] bool playing;
        public bool isPlaying => playing;
        public float startLifetime { get; set; } = 1;
        public float emissionRate { get; set; } = 10;
        public void Play() => playing = true;
        public void Stop() => playing = false;
        public void Clear() { }
        public void Simulate(float t, bool withChildren) { }
    }

    public struct AnimatorStateInfo
    {
        internal string state;
        /// <summary>Where Play started the state, in 0..1 of its length.</summary>
        public float normalizedTime { get; internal set; }
        /// <summary>True for the state's own name or its "Layer.State" form.</summary>
        public bool IsName(string name) => state != null && Short(name) == Short(state);
        static string Short(string n) => n.Substring(n.LastIndexOf('.') + 1);
    }

    public class Animator : Behaviour
    {
        [NonSerialized] readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        [NonSerialized] readonly Dictionary<int, AnimatorStateInfo> states = new Dictionary<int, AnimatorStateInfo>();
        [NonSerialized] readonly Dictionary<int, float> weights = new Dictionary<int, float>();

        public void SetBool(string name, bool value) => parameters[name] = value;
        public bool GetBool(string name) => parameters.TryGetValue(name, out var v) && v is bool b && b;
        public void SetFloat(string name, float value) => parameters[name] = value;
        public float GetFloat(string name) => parameters.TryGetValue(name, out var v) && v is float f ? f : 0;
        public void SetInteger(string name, int value) => parameters[name] = value;
        public int GetInteger(string name) => parameters.TryGetValue(name, out var v) && v is int i ? i : 0;
        /// <summary>A trigger reads as a true bool until the host clears it.</summary>
        public void SetTrigger(string name) => parameters[name] = true;
        public void SetLayerWeight(int layer, float weight) => weights[layer] = weight;
        public void Play(string state, int layer = 0, float normalizedTime = 0) =>
            states[layer] = new AnimatorStateInfo { state = state, normalizedTime = normalizedTime };
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) => states.TryGetValue(layer, out var s) ? s : new AnimatorStateInfo();
        public AnimatorStateInfo GetNextAnimatorStateInfo(int layer) => new AnimatorStateInfo();
    }

    public class AnimationState
    {
        public float time { get; set; }
    }

    /// <summary>The legacy animation component: the clip last played and each clip's time.</summary>
    public class Animation : Behaviour
    {
        [NonSerialized] readonly Dictionary<string, AnimationState> clips = new Dictionary<string, AnimationState>();
        [NonSerialized] public string playing;
        public AnimationState this[string name] => clips.TryGetValue(name, out var s) ? s : clips[name] = new AnimationState();
        public bool Play(string name) { playing = name; return true; }
    }

    public enum ForceMode { Force, Impulse }

    public class Rigidbody : Component
    {
        public float mass { get; set; } = 1;
        public Vector3 velocity { get; set; }
        public void AddForce(Vector3 force, ForceMode mode) =>
            velocity += mode == ForceMode.Impulse ? force / mass : force * Time.deltaTime / mass;
    }
}
