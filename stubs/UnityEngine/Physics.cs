// Stand-in for UnityEngine physics: colliders have world bounds, and Physics casts rays against the enabled colliders'
// bounds (nearest hit first) and sends trigger contacts when their bounds start or stop overlapping; rigidbodies keep
// the values and forces the game gives them. Nothing is simulated.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        static Collider()
        {
            Engine.AfterFixedUpdate += Physics.SendTriggerContacts;
        }

        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }

        /// <summary>World-space axis-aligned bounds.</summary>
        public virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);

        /// <summary>World AABB of a local box (center, size) under this collider's transform.</summary>
        protected Bounds LocalBoxToWorld(Vector3 center, Vector3 size)
        {
            Vector3 e = Vector3.Scale(size * 0.5f, transform.lossyScale);
            Quaternion r = transform.rotation;
            Vector3 ax = r * new Vector3(e.x, 0f, 0f), ay = r * new Vector3(0f, e.y, 0f), az = r * new Vector3(0f, 0f, e.z);
            var extents = new Vector3(
                Math.Abs(ax.x) + Math.Abs(ay.x) + Math.Abs(az.x),
                Math.Abs(ax.y) + Math.Abs(ay.y) + Math.Abs(az.y),
                Math.Abs(ax.z) + Math.Abs(ay.z) + Math.Abs(az.z));
            return new Bounds(transform.TransformPoint(center), extents * 2f);
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;
        public override Bounds bounds => LocalBoxToWorld(center, size);
    }

    public class SphereCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;
        /// <summary>
        /// A rotated sphere gets the bounds of its rotated cube here, so its box is wider than the
        /// sphere's own bounds in Unity.
        /// </summary>
        public override Bounds bounds => LocalBoxToWorld(center, Vector3.one * radius * 2f);
    }

    public class CapsuleCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;
        public float height { get; set; } = 2f;

        /// <summary>0 = X, 1 = Y, 2 = Z.</summary>
        public int direction { get; set; } = 1;

        public override Bounds bounds
        {
            get
            {
                Vector3 size = Vector3.one * radius * 2f;
                size[direction] = Math.Max(height, radius * 2f);
                return LocalBoxToWorld(center, size);
            }
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }
        public Vector3 angularVelocity { get; set; }
        public float maxAngularVelocity { get; set; } = 7f;
        public bool useGravity { get; set; } = true;

        /// <summary>The density last given to SetDensity.</summary>
        public float Density { get; private set; }

        /// <summary>Forces given with AddForce, in order.</summary>
        public List<Vector3> Forces { get; } = new List<Vector3>();

        /// <summary>Torques given with AddRelativeTorque, in order.</summary>
        public List<Vector3> Torques { get; } = new List<Vector3>();

        /// <summary>
        /// The force is only recorded and the mode is ignored, so unlike Unity, velocity never
        /// changes.
        /// </summary>
        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force) => Forces.Add(force);
        public void AddRelativeTorque(Vector3 torque, ForceMode mode = ForceMode.Force) => Torques.Add(transform.rotation * torque);
        /// <summary>
        /// Unity would recompute the mass from the density, but here the density is only kept.
        /// </summary>
        public void SetDensity(float density) => Density = density;
    }

    /// <summary>What OnCollisionEnter receives; the host or a test builds one from the other collider.</summary>
    public class Collision
    {
        public Collider collider { get; }
        public GameObject gameObject => collider != null ? collider.gameObject : null;
    }

    public struct RaycastHit
    {
        public Collider collider { get; set; }
        public Vector3 point { get; set; }
        public Vector3 normal { get; set; }
        public float distance { get; set; }
        public Transform transform => collider != null ? collider.transform : null;
    }

    public static class Physics
    {
        public const int DefaultRaycastLayers = ~(1 << 2);

        private static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers) =>
            Cast(ray, 0f, maxDistance, layerMask, out hitInfo);

        public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers) =>
            Cast(new Ray(origin, direction), radius, maxDistance, layerMask, out hitInfo);

        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers) =>
            Hits(ray, 0f, maxDistance, layerMask).ToArray();

        private static bool Cast(Ray ray, float radius, float maxDistance, int layerMask, out RaycastHit hitInfo)
        {
            hitInfo = Hits(ray, radius, maxDistance, layerMask).FirstOrDefault();
            return hitInfo.collider != null;
        }

        /// <summary>Hits against every enabled collider on an active object in the mask, nearest first.</summary>
        private static IEnumerable<RaycastHit> Hits(Ray ray, float radius, float maxDistance, int layerMask)
        {
            var hits = new List<RaycastHit>();
            foreach (Collider c in Object.FindObjectsOfType<Collider>())
            {
                if (!c.enabled || !c.gameObject.activeInHierarchy || (layerMask & (1 << c.gameObject.layer)) == 0)
                {
                    continue;
                }
                Bounds b = c.bounds;
                // SphereCast grows each box by the radius instead of sweeping a sphere, so near
                // box corners it reports hits that Unity would miss.
                b.extents += Vector3.one * radius;
                // Rays are tested against the bounds box rather than the collider's shape as in
                // Unity, and the normal points out from the box center rather than off the
                // surface.
                if (b.IntersectRay(ray, out float d) && d <= maxDistance)
                {
                    Vector3 p = ray.GetPoint(d);
                    hits.Add(new RaycastHit { collider = c, point = p, distance = d, normal = (p - b.center).normalized });
                }
            }
            return hits.OrderBy(h => h.distance);
        }

        /// <summary>Each frame: when two enabled colliders on active objects, one of them a trigger, start or stop overlapping
        /// (world bounds), both objects' scripts get OnTriggerEnter / OnTriggerExit with the other collider. A pair that stops
        /// counting because a collider was disabled, deactivated or destroyed is dropped without a message.</summary>
        internal static void SendTriggerContacts()
        {
            Collider[] live = Object.FindObjectsOfType<Collider>().Where(c => c.enabled).OrderBy(c => c.GetInstanceID()).ToArray();
            Bounds[] bounds = live.Select(c => c.bounds).ToArray();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < live.Length; i++)
            {
                for (int j = i + 1; j < live.Length; j++)
                {
                    // Unlike Unity, neither collider needs a Rigidbody for trigger messages, and
                    // OnTriggerStay is never sent.
                    if ((live[i].isTrigger || live[j].isTrigger) && Overlap(bounds[i], bounds[j]))
                    {
                        now.Add((live[i], live[j]));
                    }
                }
            }
            (Collider, Collider)[] entered = now.Where(p => !touching.Contains(p)).ToArray();
            (Collider, Collider)[] exited = touching.Where(p => !now.Contains(p) && live.Contains(p.Item1) && live.Contains(p.Item2)).ToArray();
            touching = now;
            foreach (var (a, b) in exited)
            {
                Messages.Send(a.gameObject, "OnTriggerExit", b);
                Messages.Send(b.gameObject, "OnTriggerExit", a);
            }
            foreach (var (a, b) in entered)
            {
                Messages.Send(a.gameObject, "OnTriggerEnter", b);
                Messages.Send(b.gameObject, "OnTriggerEnter", a);
            }
        }

        private static bool Overlap(Bounds a, Bounds b) =>
            a.min.x < b.max.x && b.min.x < a.max.x && a.min.y < b.max.y && b.min.y < a.max.y && a.min.z < b.max.z && b.min.z < a.max.z;
    }

    [Serializable]
    public struct LayerMask
    {
        private static readonly Dictionary<string, int> Layers = new Dictionary<string, int>
        {
            { "Default", 0 }, { "TransparentFX", 1 }, { "Ignore Raycast", 2 }, { "Water", 4 }, { "UI", 5 },
            { "Player", 8 }, { "ToiletToolLocator", 12 }, { "Npc", 17 }
        };

        public static int NameToLayer(string layerName) => layerName != null && Layers.TryGetValue(layerName, out int l) ? l : -1;
    }
}
