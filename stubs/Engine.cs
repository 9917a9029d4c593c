// Stand-in for the Unity engine's player loop. Not Unity API: this is the host-facing side that an
// example or a test drives. It registers scene builders, runs frames (wake, Start, FixedUpdate,
// trigger contacts, Update, coroutines, LateUpdate, destroy, level load), clones and destroys
// objects, and finds the scripts' message methods by name.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Component> pending = new List<Component>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<Object> toDestroy = new List<Object>();
        static readonly List<(string name, int index, Action build)> scenes = new List<(string, int, Action)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static object levelToLoad;
        internal static int frameCount;

        /// <summary>Empties the scene and puts time, input, saves, settings and scenes back to a fresh start.</summary>
        public static void Reset()
        {
            foreach (var g in objects.ToList()) MarkDestroyed(g);
            objects.Clear(); pending.Clear(); coroutines.Clear(); toDestroy.Clear(); scenes.Clear();
            levelToLoad = null; frameCount = 0;
            Time.Reset(); Input.Reset(); PlayerPrefs.DeleteAll(); Physics.Reset();
            Application.loadedLevel = 0; Application.loadedLevelName = "";
            AudioListener.volume = 1; QualitySettings.current = 0;
            Screen.width = 1280; Screen.height = 720;
        }

        /// <summary>Registers the builder of a scene, found by LoadLevel by its name or build index.</summary>
        public static void AddScene(string name, int index, Action build) => scenes.Add((name, index, build));

        /// <summary>Turns an object built by the host into a template for Instantiate: not live, no messages, not found.</summary>
        public static GameObject Prefab(GameObject root)
        {
            foreach (var g in Hierarchy(root))
            {
                g.prefab = true;
                objects.Remove(g);
                pending.RemoveAll(c => c.gameObject == g);
            }
            return root;
        }

        /// <summary>Runs one frame of the given length in seconds of unscaled time.</summary>
        public static void Frame(float seconds = 0.02f)
        {
            WakePending();
            frameCount++;
            Time.Advance(seconds);
            foreach (var b in Behaviours())
                if (!b.started && b.Live && b.Enabled) { b.started = true; Call(b, "Start"); }
            // FixedUpdate and the physics step run exactly once per frame, whatever the frame's
            // length, while Unity runs them once per fixed timestep, so a Unity frame may see
            // several or none.
            Each("FixedUpdate");
            Physics.Step();
            Each("Update");
            foreach (var co in coroutines.ToList())
                if (!co.done && co.frame < frameCount && (co.wakeAt < 0 || Time.clock >= co.wakeAt)) Step(co);
            Each("LateUpdate");
            foreach (var o in toDestroy.ToList()) { if (o is GameObject g) MarkDestroyed(g); else DestroyComponent((Component)o); }
            toDestroy.Clear();
            if (levelToLoad != null) LoadNow();
            Input.EndFrame();
        }

        /// <summary>Runs frames of the given length until the seconds have passed.</summary>
        public static void Run(float seconds, float frame = 0.02f)
        {
            for (float t = 0; t < seconds - 1e-4f; t += frame) Frame(frame);
        }

        public static IEnumerable<GameObject> Live() => objects.Where(g => g.activeInHierarchy).ToList();

        static List<Component> Behaviours() =>
            objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).Where(c => c is MonoBehaviour && c.awoken).ToList();

        static void Each(string message)
        {
            foreach (var b in Behaviours())
                if (b.Live && b.Enabled && b.started) Call(b, message);
        }

        static IEnumerable<GameObject> Hierarchy(GameObject g) =>
            new[] { g }.Concat(g.transform.children.ToList().SelectMany(t => Hierarchy(t.gameObject)));

        internal static void Register(GameObject g) => objects.Add(g);

        /// <summary>
        /// Awake and OnEnable wait here for the next WakePending, at the start of a frame or after
        /// a level is built; Unity calls them inside AddComponent on an active object.
        /// </summary>
        internal static void Added(Component c) { if (!c.gameObject.prefab) pending.Add(c); }

        static void WakePending()
        {
            var now = pending.ToList();
            pending.Clear();
            foreach (var c in now) if (!c.awoken && c.Live) Wake(c);
        }

        static void Wake(Component c)
        {
            c.awoken = true;
            Call(c, "Awake");
            if (c.Live && c.Enabled) Call(c, "OnEnable");
        }

        internal static IEnumerable<Component> LiveBehaviours(GameObject g) =>
            Hierarchy(g).Where(o => o.activeInHierarchy).SelectMany(o => o.components).Where(c => c.awoken && c.Enabled).ToList();

        internal static void Deactivated(Component c)
        {
            if (c is MonoBehaviour m) { coroutines.RemoveAll(co => co.owner == m); Call(c, "OnDisable"); }
        }

        internal static void Activate(GameObject g)
        {
            foreach (var c in Hierarchy(g).Where(o => o.activeInHierarchy).SelectMany(o => o.components).ToList())
            {
                if (!c.Live || pending.Contains(c)) continue;
                if (!c.awoken) Wake(c); else if (c.Enabled) Call(c, "OnEnable");
            }
        }

        /// <summary>Calls a script's method by name whatever its access; one returning IEnumerator runs as a coroutine.</summary>
        internal static bool Call(Component c, string name, object arg = null, bool hasArg = false)
        {
            if (!(c is MonoBehaviour m)) return false;
            var key = (c.GetType(), name);
            if (!methods.TryGetValue(key, out var method))
            {
                for (var t = c.GetType(); method == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .Where(mi => mi.Name == name && mi.GetParameters().Length <= 1)
                        .OrderByDescending(mi => mi.GetParameters().Length == (hasArg ? 1 : 0)).FirstOrDefault();
                methods[key] = method;
            }
            if (method == null) return false;
            object result;
            try { result = method.Invoke(c, method.GetParameters().Length == 1 ? new[] { arg } : null); }
            catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); throw; }
            if (result is IEnumerator routine) StartCoroutine(m, routine);
            return true;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var co = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(co);
            Step(co);
            return co;
        }

        static void Step(Coroutine co)
        {
            if (!co.owner.Live) { co.done = true; coroutines.Remove(co); return; }
            if (!co.routine.MoveNext()) { co.done = true; coroutines.Remove(co); return; }
            co.frame = frameCount;
            co.wakeAt = co.routine.Current is WaitForSeconds w ? Time.clock + w.seconds : -1;
        }

        internal static void Destroy(Object o) { if (o is GameObject || o is Component) toDestroy.Add(o); }

        static void MarkDestroyed(GameObject g)
        {
            if (g.destroyed) return;
            foreach (var c in g.activeInHierarchy ? LiveBehaviours(g) : Enumerable.Empty<Component>()) Deactivated(c);
            foreach (var o in Hierarchy(g).ToList())
            {
                o.destroyed = true;
                foreach (var c in o.components) c.destroyed = true;
                objects.Remove(o);
                coroutines.RemoveAll(co => co.owner.gameObject == o);
            }
            g.transform.parent?.children.Remove(g.transform);
        }

        static void DestroyComponent(Component c)
        {
            if (c.destroyed || c is Transform) return;
            if (c.awoken && c.Live && c.Enabled) Deactivated(c);
            c.destroyed = true;
            c.gameObject.components.Remove(c);
        }

        internal static void KeepOnLoad(Object o)
        {
            var g = o as GameObject ?? (o as Component)?.gameObject;
            if (g != null) g.keep = true;
        }

        internal static void Load(object level) => levelToLoad = level;

        static void LoadNow()
        {
            object level = levelToLoad;
            levelToLoad = null;
            foreach (var g in objects.Where(o => o.transform.parent == null && !o.keep).ToList()) MarkDestroyed(g);
            pending.RemoveAll(c => c.destroyed);
            var scene = scenes.FirstOrDefault(s => level is int i ? s.index == i : s.name == (string)level);
            Application.loadedLevel = scene.build != null ? scene.index : level as int? ?? -1;
            Application.loadedLevelName = scene.build != null ? scene.name : level as string ?? "";
            Console.WriteLine($"[scene] loaded {Application.loadedLevelName} ({Application.loadedLevel})");
            var survivors = Behaviours();
            scene.build?.Invoke();
            WakePending();
            foreach (var b in survivors) if (b.Live) Call(b, "OnLevelWasLoaded", Application.loadedLevel, true);
        }

        internal static Object Clone(Object original, Vector3 position, Quaternion rotation)
        {
            var source = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            var copy = CloneObject(source, null, map);
            copy.name = source.name + "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            foreach (var pair in map.ToList())
                if (pair.Key is Component c && !(c is Transform)) CopyFields(c, (Component)pair.Value, map);
            foreach (var c in Hierarchy(copy).SelectMany(g => g.components).ToList())
                if (!c.awoken && c.Live) Wake(c);
            return map[original];
        }

        static GameObject CloneObject(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var g = new GameObject(source.name) { tag = source.tag, layer = source.layer };
            map[source] = g;
            map[source.transform] = g.transform;
            if (!source.activeSelf) g.SetActive(false);
            g.transform.parent = parent;
            g.transform.localPosition = source.transform.localPosition;
            g.transform.localRotation = source.transform.localRotation;
            g.transform.localScale = source.transform.localScale;
            foreach (var c in source.components.Where(c => !(c is Transform)))
            {
                var n = (Component)Activator.CreateInstance(c.GetType());
                n.gameObject = g;
                g.components.Add(n);
                map[c] = n;
            }
            foreach (var child in source.transform.children.ToList()) CloneObject(child.gameObject, g.transform, map);
            return g;
        }

        /// <summary>A script's public fields not marked NonSerialized are copied, a built-in component's
        /// settings all; references into the cloned hierarchy point to the copies.</summary>
        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            for (var t = from.GetType(); t != typeof(Component); t = t.BaseType)
            {
                bool builtIn = t.Assembly == typeof(Engine).Assembly;
                // For scripts only public fields are copied, while Unity's Instantiate also copies
                // private fields marked SerializeField.
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsDefined(typeof(NonSerializedAttribute)) && (builtIn || f.IsPublic)) f.SetValue(to, Map(f.GetValue(from), map, builtIn));
            }
        }

        static object Map(object value, Dictionary<Object, Object> map, bool builtIn)
        {
            if (value is Object o && map.TryGetValue(o, out var mapped)) return mapped;
            if (builtIn && value is Material m) return new Material(m);
            if (value is Array a && !a.GetType().GetElementType().IsValueType)
            {
                var copy = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) copy.SetValue(Map(a.GetValue(i), map, builtIn), i);
                return copy;
            }
            return value;
        }
    }
}
