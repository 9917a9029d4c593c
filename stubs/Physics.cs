// Stand-in for the Unity engine's physics, limited to what the scripts ask of it: collider boxes,
// Physics.Raycast, Camera.ScreenPointToRay, CharacterController.Move landing on colliders,
// IgnoreCollision and trigger enter/stay/exit messages each fixed step. Not Unity itself: boxes
// are axis-aligned, rotation is ignored, and nothing is simulated.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public abstract class Collider : Component
    {
        bool on = true;
        public bool enabled { get => on; set => on = value; }
        public bool isTrigger { get; set; }
        public Vector3 center { get; set; }
        internal abstract Vector3 HalfSize { get; }
        internal Vector3 Min => transform.position + Vector3.Scale(center, transform.localScale) - HalfSize;
        internal Vector3 Max => transform.position + Vector3.Scale(center, transform.localScale) + HalfSize;
        internal bool Active => on && Live;
    }

    public class BoxCollider : Collider
    {
        public Vector3 size { get; set; } = new Vector3(1, 1, 1);
        internal override Vector3 HalfSize => Vector3.Scale(size, transform.localScale) / 2;
    }

    public class SphereCollider : Collider
    {
        public float radius { get; set; } = 0.5f;
        internal override Vector3 HalfSize
        {
            // The sphere is treated as a cube with a side of twice the scaled radius. Near its
            // corners, rays and triggers meet it where Unity's sphere would not.
            get { var s = transform.localScale; float r = radius * System.Math.Max(s.x, System.Math.Max(s.y, s.z)); return new Vector3(r, r, r); }
        }
    }

    public class CharacterController : Collider
    {
        public float radius { get; set; } = 0.5f;
        public float height { get; set; } = 2;
        public bool isGrounded { get; private set; }
        public Vector3 velocity { get; private set; }
        internal override Vector3 HalfSize => Vector3.Scale(new Vector3(radius, System.Math.Max(height / 2, radius), radius), transform.localScale);

        /// <summary>Moves by the motion; moving down onto a solid box stops on its top and grounds.</summary>
        public void Move(Vector3 motion)
        {
            if (!enabled) return;
            Vector3 start = transform.position;
            float bottom = Min.y;
            // Sideways motion, and upward motion further down, pass through every collider, unlike
            // Unity, where Move slides or stops against them. Only downward motion is checked
            // here.
            transform.position = start + new Vector3(motion.x, 0, motion.z);
            isGrounded = false;
            if (motion.y < 0)
            {
                float newBottom = bottom + motion.y, tolerance = 0.01f;
                Vector3 min = Min, max = Max;
                foreach (var c in Physics.Solid(this))
                {
                    Vector3 cMin = c.Min, cMax = c.Max;
                    bool across = cMin.x < max.x && cMax.x > min.x && cMin.z < max.z && cMax.z > min.z;
                    if (across && cMax.y <= bottom + tolerance && cMax.y >= newBottom && (!isGrounded || cMax.y > newBottom))
                    { newBottom = cMax.y; isGrounded = true; }
                }
                motion.y = newBottom - bottom;
            }
            transform.position += new Vector3(0, motion.y, 0);
            velocity = Time.deltaTime > 0 ? (transform.position - start) / Time.deltaTime : Vector3.zero;
        }
    }

    public class Camera : Behaviour
    {
        /// <summary>Half the view's height in world units.</summary>
        public float orthographicSize { get; set; } = 5;

        public Ray ScreenPointToRay(Vector3 pixel)
        {
            // Every camera works as orthographic here and pixel.z is ignored, unlike Unity, which
            // casts a perspective camera's ray from its eye through the pixel.
            float unit = 2 * orthographicSize / Screen.height;
            Quaternion r = transform.rotation;
            Vector3 offset = r * new Vector3((pixel.x - Screen.width / 2f) * unit, (pixel.y - Screen.height / 2f) * unit, 0);
            return new Ray(transform.position + offset, r * Vector3.forward);
        }
    }

    public static class Physics
    {
        public const int DefaultRaycastLayers = ~(1 << 2);
        static readonly HashSet<(Collider, Collider)> ignored = new HashSet<(Collider, Collider)>();
        static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        public static void IgnoreCollision(Collider a, Collider b, bool ignore = true)
        {
            if (ignore) { ignored.Add((a, b)); ignored.Add((b, a)); }
            else { ignored.Remove((a, b)); ignored.Remove((b, a)); }
        }

        static IEnumerable<Collider> All() =>
            Engine.Live().SelectMany(g => g.components).OfType<Collider>().Where(c => c.Active).ToList();

        internal static IEnumerable<Collider> Solid(Collider mover) =>
            All().Where(c => !c.isTrigger && c.gameObject != mover.gameObject && !ignored.Contains((mover, c)));

        public static bool Raycast(Ray ray, out RaycastHit hit) => Raycast(ray.origin, ray.direction, out hit, float.PositiveInfinity);

        /// <summary>The nearest collider box the ray enters within the distance; one it starts inside is not hit.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance, int layerMask = DefaultRaycastLayers)
        {
            hit = default;
            Vector3 d = direction.normalized;
            float best = distance;
            foreach (var c in All().Where(c => (layerMask & (1 << c.gameObject.layer)) != 0))
            {
                Vector3 min = c.Min, max = c.Max;
                float near = float.NegativeInfinity, far = float.PositiveInfinity;
                bool miss = false;
                for (int axis = 0; axis < 3 && !miss; axis++)
                {
                    float o = origin[axis], v = d[axis], lo = min[axis], hi = max[axis];
                    if (System.Math.Abs(v) < 1e-7f) { miss = o < lo || o > hi; continue; }
                    float t1 = (lo - o) / v, t2 = (hi - o) / v;
                    near = System.Math.Max(near, System.Math.Min(t1, t2));
                    far = System.Math.Min(far, System.Math.Max(t1, t2));
                }
                if (miss || near > far || near <= 0 || near > best) continue;
                best = near;
                hit = new RaycastHit { collider = c, point = origin + d * near, distance = near };
            }
            return hit.collider != null;
        }

        static bool Moves(Collider c) => c is CharacterController || c.GetComponent<Rigidbody>() != null;

        static bool Overlap(Collider a, Collider b)
        {
            Vector3 aMin = a.Min, aMax = a.Max, bMin = b.Min, bMax = b.Max;
            return aMin.x < bMax.x && aMax.x > bMin.x && aMin.y < bMax.y && aMax.y > bMin.y && aMin.z < bMax.z && aMax.z > bMin.z;
        }

        /// <summary>One fixed step of trigger contacts: enter, stay and exit to the scripts of both sides.</summary>
        internal static void Step()
        {
            var all = All().ToList();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                {
                    Collider a = all[i], b = all[j];
                    if (a.gameObject != b.gameObject && (a.isTrigger || b.isTrigger) && (Moves(a) || Moves(b))
                        && !ignored.Contains((a, b)) && Overlap(a, b))
                        now.Add((a, b));
                }
            var events = new List<(string, Collider, Collider)>();
            foreach (var p in touching.Where(p => !now.Contains(p))) events.Add(("OnTriggerExit", p.Item1, p.Item2));
            foreach (var p in now) events.Add((touching.Contains(p) ? "OnTriggerStay" : "OnTriggerEnter", p.Item1, p.Item2));
            touching.Clear();
            touching.UnionWith(now);
            foreach (var (message, a, b) in events)
            {
                Send(a, message, b);
                Send(b, message, a);
            }
        }

        static void Send(Collider to, string message, Collider other)
        {
            if (to.destroyed || !to.gameObject.activeInHierarchy) return;
            foreach (var m in to.gameObject.components.OfType<MonoBehaviour>().ToList())
                if (!m.destroyed && m.awoken) Engine.Call(m, message, other, true);
        }

        internal static void Reset() { ignored.Clear(); touching.Clear(); }
    }
}
