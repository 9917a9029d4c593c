// Stand-in for the Unity engine's Transform: world position and rotation, a parent that carries
// its children along, local scale, and the lookups the scripts make. Not Unity itself; scale
// is not carried to children.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum Space { World, Self }

    public sealed class Transform : Component
    {
        Vector3 localPos;
        Quaternion localRot = Quaternion.identity;
        Transform parentT;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);

        public Vector3 position
        {
            get => parentT == null ? localPos : parentT.position + parentT.rotation * localPos;
            set => localPos = parentT == null ? value : Inverse(parentT.rotation) * (value - parentT.position);
        }

        public Quaternion rotation
        {
            get => parentT == null ? localRot : parentT.rotation * localRot;
            set => localRot = parentT == null ? value : Inverse(parentT.rotation) * value;
        }

        public Vector3 localPosition { get => localPos; set => localPos = value; }
        public Quaternion localRotation { get => localRot; set => localRot = value; }
        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }

        /// <summary>Setting it keeps the world position and rotation.</summary>
        public Transform parent
        {
            get => parentT;
            set
            {
                if (ReferenceEquals(parentT, value)) return;
                Vector3 p = position; Quaternion r = rotation;
                parentT?.children.Remove(this);
                parentT = value is null || value.destroyed ? null : value;
                parentT?.children.Add(this);
                position = p; rotation = r;
            }
        }

        static Quaternion Inverse(Quaternion q) => new Quaternion(-q.x, -q.y, -q.z, q.w);

        public void Translate(Vector3 v) => position += rotation * v;
        public void Translate(Vector3 v, Space space) => position += space == Space.World ? v : rotation * v;
        public void Rotate(float x, float y, float z) => rotation = rotation * Quaternion.Euler(x, y, z);
        public void Rotate(Vector3 euler) => Rotate(euler.x, euler.y, euler.z);
        public Vector3 TransformDirection(Vector3 v) => rotation * v;

        /// <summary>
        /// Looks only at direct children, by exact name. Unlike Unity's Find, a path with slashes
        /// is not followed.
        /// </summary>
        public Transform Find(string name) => children.FirstOrDefault(c => !c.destroyed && c.gameObject.name == name);
        public Transform FindChild(string name) => Find(name);
        public Transform GetChild(int index) => children[index];
        public int childCount => children.Count;
    }
}
