// Stand-in for the Unity engine's object model (Object, GameObject, Component, Behaviour,
// MonoBehaviour): components, activation, messages and coroutines, as the scripts call them.
// Not Unity itself; the frame loop that drives it is in Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; } = "";
        internal bool destroyed;

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => o != null;
        public override bool Equals(object o) => o is Object other ? this == other : (o == null && this == null);
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => name;

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) =>
            Engine.Clone(original, position, rotation);
        public static void Destroy(Object obj) => Engine.Destroy(obj);
        public static void DontDestroyOnLoad(Object obj) => Engine.KeepOnLoad(obj);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public Transform transform => gameObject.transform;
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        internal bool awoken, started;

        public Component GetComponent(Type type) => gameObject.GetComponent(type);
        public Component GetComponent(string type) => gameObject.GetComponent(type);
        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
        public Component GetComponentInChildren(Type type) => gameObject.GetComponentInChildren(type);
        public void SendMessage(string method, SendMessageOptions options) => gameObject.SendMessage(method, null, options);
        public void SendMessage(string method, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) =>
            gameObject.SendMessage(method, value, options);

        public AudioSource audio => GetComponent<AudioSource>();
        public Renderer renderer => GetComponent<Renderer>();
        public Collider collider => GetComponent<Collider>();
        public Rigidbody rigidbody => GetComponent<Rigidbody>();
        public Camera camera => GetComponent<Camera>();
        public GUIText guiText => GetComponent<GUIText>();
        public ParticleSystem particleSystem => GetComponent<ParticleSystem>();

        /// <summary>Whether this component takes part: not destroyed, its object active in the hierarchy.</summary>
        internal bool Live => !destroyed && gameObject.activeInHierarchy;
        internal virtual bool Enabled => true;
    }

    public class Behaviour : Component
    {
        bool on = true;
        public bool enabled
        {
            get => on;
            set
            {
                if (on == value) return;
                on = value;
                if (!awoken || !Live) return;
                if (value) Engine.Call(this, "OnEnable"); else Engine.Call(this, "OnDisable");
            }
        }
        internal override bool Enabled => on;
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
        public Coroutine StartCoroutine_Auto(IEnumerator routine) => StartCoroutine(routine);
        /// <summary>
        /// Writes to standard output here, while Unity's print goes to its log through Debug.Log.
        /// </summary>
        public static void print(object message) => Console.WriteLine(message);
    }

    public sealed class GameObject : Object
    {
        public string tag { get; set; } = "Untagged";
        public int layer { get; set; }
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }
        internal readonly List<Component> components = new List<Component>();
        internal bool prefab, keep;

        /// <summary>
        /// With no name given, the object is called "GameObject" here, while Unity's parameterless
        /// constructor names it "New Game Object".
        /// </summary>
        public GameObject(string name = "GameObject")
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Engine.Register(this);
        }

        public bool activeInHierarchy => activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            if (!value)
            {
                var going = Engine.LiveBehaviours(this).ToList();
                activeSelf = false;
                foreach (var c in going) Engine.Deactivated(c);
            }
            else
            {
                activeSelf = true;
                if (!prefab) Engine.Activate(this);
            }
        }

        /// <summary>For the host building a scene: adds a component, woken when the build is done.</summary>
        public T AddComponent<T>() where T : Component, new() => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            Engine.Added(c);
            return c;
        }

        public Component GetComponent(Type type) => components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c));
        public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));
        public Component GetComponent(string type) => components.FirstOrDefault(c => !c.destroyed && c.GetType().Name == type);

        public Component GetComponentInChildren(Type type)
        {
            if (!activeInHierarchy) return null;
            return GetComponent(type) ?? transform.children.Select(t => t.gameObject.GetComponentInChildren(type)).FirstOrDefault(c => c != null);
        }

        public void SendMessage(string method, SendMessageOptions options) => SendMessage(method, null, options);
        public void SendMessage(string method, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            bool received = false;
            foreach (var c in components.ToList())
                if (c is MonoBehaviour && !c.destroyed)
                    received |= Engine.Call(c, method, value, value != null);
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError($"SendMessage {method} has no receiver! ({name})");
        }

        public AudioSource audio => GetComponent<AudioSource>();
        public Renderer renderer => GetComponent<Renderer>();
        public Collider collider => GetComponent<Collider>();
        public Rigidbody rigidbody => GetComponent<Rigidbody>();
        public Camera camera => GetComponent<Camera>();
        public ParticleSystem particleSystem => GetComponent<ParticleSystem>();

        /// <summary>
        /// Matches the whole name only. A name with slashes is not read as a path through the
        /// hierarchy, as Unity's Find reads it.
        /// </summary>
        public static GameObject Find(string name) => Engine.Live().FirstOrDefault(g => g.name == name);
        /// <summary>
        /// A tag that matches no object gives null here, and so does a tag that was never defined,
        /// which Unity rejects with an exception.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => Engine.Live().FirstOrDefault(g => g.tag == tag);
        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.Live().Where(g => g.tag == tag).ToArray();
    }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute { }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal double wakeAt;
        internal int frame;
        internal bool done;
    }

    public sealed class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
}
