// Stand-ins for Unity's colliders, rigidbody and Physics queries: rays and spheres are tested against the active, enabled box and sphere colliders in world space; nothing is simulated.
// Each frame the loop sends OnTriggerEnter / OnCollisionEnter to pairs whose world bounds began to overlap.
using System.Collections.Generic;

namespace UnityEngine
{
    public abstract class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>(); } }
        public bool isTrigger { get; set; }
        /// <summary>The world-space box around the collider.</summary>
        public abstract Bounds bounds { get; }

        // Distance along a unit ray to where it enters this collider, with the surface normal; like Unity, a ray that starts inside misses it.
        internal abstract bool Intersect(Vector3 origin, Vector3 dir, out float distance, out Vector3 normal);
        internal abstract Vector3 ClosestPoint(Vector3 p);
    }

    public class BoxCollider : Collider
    {
        public Vector3 size { get; set; } = Vector3.one;
        public Vector3 center { get; set; }

        // The ray is taken into the box's own space, where the box is axis aligned; distances along it stay the same.
        internal override bool Intersect(Vector3 origin, Vector3 dir, out float distance, out Vector3 normal)
        {
            Vector3 o = transform.InverseTransformPoint(origin) - center;
            Vector3 d = transform.InverseTransformPoint(origin + dir) - center - o;
            Vector3 h = size * 0.5f;
            float tMin = float.NegativeInfinity, tMax = float.PositiveInfinity;
            int axis = -1;
            float[] os = { o.x, o.y, o.z }, ds = { d.x, d.y, d.z }, hs = { Mathf.Abs(h.x), Mathf.Abs(h.y), Mathf.Abs(h.z) };
            distance = 0f; normal = Vector3.zero;
            for (int i = 0; i < 3; i++)
            {
                if (Mathf.Abs(ds[i]) < 1e-9f) { if (Mathf.Abs(os[i]) > hs[i]) return false; continue; }
                float t1 = (-hs[i] - os[i]) / ds[i], t2 = (hs[i] - os[i]) / ds[i];
                if (t1 > t2) { float s = t1; t1 = t2; t2 = s; }
                if (t1 > tMin) { tMin = t1; axis = i; }
                if (t2 < tMax) tMax = t2;
                if (tMin > tMax) return false;
            }
            if (axis < 0 || tMin < 0f) return false;
            distance = tMin;
            Vector3 n = Vector3.zero;
            float sign = ds[axis] > 0f ? -1f : 1f;
            if (axis == 0) n.x = sign; else if (axis == 1) n.y = sign; else n.z = sign;
            normal = transform.TransformDirection(n);
            return true;
        }

        public override Bounds bounds
        {
            get
            {
                Vector3 h = size * 0.5f;
                Bounds b = new Bounds(transform.TransformPoint(center - h), Vector3.zero);
                for (int i = 1; i < 8; i++)
                    b.Encapsulate(transform.TransformPoint(center + new Vector3((i & 1) != 0 ? h.x : -h.x, (i & 2) != 0 ? h.y : -h.y, (i & 4) != 0 ? h.z : -h.z)));
                return b;
            }
        }

        internal override Vector3 ClosestPoint(Vector3 p)
        {
            Vector3 l = transform.InverseTransformPoint(p) - center, h = size * 0.5f;
            l = new Vector3(Mathf.Clamp(l.x, -Mathf.Abs(h.x), Mathf.Abs(h.x)), Mathf.Clamp(l.y, -Mathf.Abs(h.y), Mathf.Abs(h.y)), Mathf.Clamp(l.z, -Mathf.Abs(h.z), Mathf.Abs(h.z)));
            return transform.TransformPoint(l + center);
        }
    }

    public class SphereCollider : Collider
    {
        public float radius { get; set; } = 0.5f;
        public Vector3 center { get; set; }

        Vector3 WorldCenter { get { return transform.TransformPoint(center); } }
        float WorldRadius
        {
            get { Vector3 s = transform.lossyScale; return radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Max(Mathf.Abs(s.y), Mathf.Abs(s.z))); }
        }

        public override Bounds bounds { get { return new Bounds(WorldCenter, Vector3.one * (2f * WorldRadius)); } }

        internal override bool Intersect(Vector3 origin, Vector3 dir, out float distance, out Vector3 normal)
        {
            Vector3 c = WorldCenter, m = origin - c;
            float r = WorldRadius, b = Vector3.Dot(m, dir), q = Vector3.Dot(m, m) - r * r;
            distance = 0f; normal = Vector3.zero;
            float disc = b * b - q;
            if (q <= 0f || b > 0f || disc < 0f) return false;
            distance = -b - Mathf.Sqrt(disc);
            normal = (origin + dir * distance - c).normalized;
            return true;
        }

        internal override Vector3 ClosestPoint(Vector3 p)
        {
            Vector3 c = WorldCenter, d = p - c;
            float r = WorldRadius;
            return d.magnitude <= r ? p : c + d.normalized * r;
        }
    }

    public class Rigidbody : Component
    {
        /// <summary>
        /// Setting velocity moves nothing in this stub, unlike Unity, where each physics step moves
        /// the body by its velocity.
        /// </summary>
        public Vector3 velocity { get; set; }
    }

    public class Collision
    {
        // The stand-in's own: the loop's contact pass (or a test) builds the contact that the physics engine would report.
        public Collision(Collider other) { collider = other; }
        public Collider collider { get; private set; }
        public GameObject gameObject { get { return collider.gameObject; } }
        public Transform transform { get { return collider.transform; } }
    }

    public struct RaycastHit
    {
        public Collider collider { get; set; }
        public Vector3 point { get; set; }
        public Vector3 normal { get; set; }
        public float distance { get; set; }
        public Rigidbody rigidbody { get { return collider != null ? collider.attachedRigidbody : null; } }
        public Transform transform
        {
            get { Rigidbody r = rigidbody; return r != null ? r.transform : collider != null ? collider.transform : null; }
        }
    }

    public static class Physics
    {
        public const int IgnoreRaycastLayer = 1 << 2;
        public const int DefaultRaycastLayers = ~IgnoreRaycastLayer;

        static IEnumerable<Collider> Live(int layerMask)
        {
            foreach (Collider c in Object.FindObjectsOfType<Collider>())
                if (c.enabled && (layerMask & (1 << c.gameObject.layer)) != 0) yield return c;
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
        {
            hitInfo = default(RaycastHit);
            Vector3 dir = direction.normalized;
            bool found = false;
            foreach (Collider c in Live(layerMask))
            {
                float d; Vector3 n;
                if (c.Intersect(origin, dir, out d, out n) && d <= distance && (!found || d < hitInfo.distance))
                {
                    hitInfo = new RaycastHit { collider = c, distance = d, point = origin + dir * d, normal = n };
                    found = true;
                }
            }
            return found;
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = -1)
        {
            List<Collider> found = new List<Collider>();
            foreach (Collider c in Live(layerMask))
                if ((c.ClosestPoint(position) - position).magnitude <= radius) found.Add(c);
            return found.ToArray();
        }

        // Pairs of colliders (by instance id) that overlapped in the last frame.
        static HashSet<long> touching = new HashSet<long>();
        static Physics() { Engine.OnReset += () => touching.Clear(); }

        // The engine loop's contact pass: a pair of active colliders, one a trigger or with a Rigidbody, whose bounds
        // overlap where they did not last frame gets OnTriggerEnter (either is a trigger) or OnCollisionEnter, both sides.
        internal static void SendContacts()
        {
            List<Collider> live = new List<Collider>(Live(-1));
            bool[] moves = new bool[live.Count];
            Bounds[] boxes = new Bounds[live.Count];
            // A trigger counts as moving here even with no Rigidbody, so a trigger against a
            // static collider with no Rigidbody on either side still gets OnTriggerEnter; Unity
            // sends trigger messages only when one of the pair has a Rigidbody.
            for (int i = 0; i < live.Count; i++) { moves[i] = live[i].isTrigger || live[i].attachedRigidbody != null; boxes[i] = live[i].bounds; }
            HashSet<long> now = new HashSet<long>();
            List<Collider[]> entered = new List<Collider[]>();
            for (int i = 0; i < live.Count; i++)
                for (int j = i + 1; j < live.Count; j++)
                {
                    Collider a = live[i], b = live[j];
                    if (!(moves[i] || moves[j]) || a.gameObject == b.gameObject || !Overlap(boxes[i], boxes[j])) continue;
                    Rigidbody ra = a.attachedRigidbody;
                    if (ra != null && ra == b.attachedRigidbody) continue;
                    long key = a.id < b.id ? ((long)a.id << 32) | (uint)b.id : ((long)b.id << 32) | (uint)a.id;
                    now.Add(key);
                    if (!touching.Contains(key)) entered.Add(new[] { a, b });
                }
            // A pair that stops overlapping just drops out of touching with no message, unlike
            // Unity, which also sends OnTriggerExit, OnCollisionExit and the Stay messages.
            touching = now;
            foreach (Collider[] p in entered)
            {
                bool trigger = p[0].isTrigger || p[1].isTrigger;
                Enter(p[0], p[1], trigger);
                Enter(p[1], p[0], trigger);
            }
        }
        static bool Overlap(Bounds a, Bounds b)
        {
            // Contact is judged on the world bounds alone, so spheres and rotated boxes touch here
            // as soon as their boxes do, unlike Unity, which tests the shapes themselves.
            Vector3 d = a.center - b.center, e = a.extents + b.extents;
            return Mathf.Abs(d.x) <= e.x && Mathf.Abs(d.y) <= e.y && Mathf.Abs(d.z) <= e.z;
        }
        // As in Unity, the message goes to the collider's object and to its Rigidbody's object when that is another.
        static void Enter(Collider self, Collider other, bool trigger)
        {
            if (!self || !other) return;
            string name = trigger ? "OnTriggerEnter" : "OnCollisionEnter";
            object arg = trigger ? (object)other : new Collision(other);
            Engine.Send(self.gameObject, name, arg);
            Rigidbody r = self.attachedRigidbody;
            if (r != null && r.gameObject != self.gameObject) Engine.Send(r.gameObject, name, arg);
        }
    }
}
