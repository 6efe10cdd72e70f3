// Stand-in for the Unity engine's physics: box, sphere and character colliders, raycasts (nearest first, layer mask honoured), trigger enter/exit messages, Rigidbody and CharacterController movement.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Casts rays against box, sphere and box-shaped character colliders and returns the hits
    /// sorted by distance. A Step moves rigidbodies by their velocity and compares the overlaps of
    /// trigger bounding boxes with those of the previous step.
    /// </summary>
    public struct RaycastHit
    {
        public Vector3 point;
        public Vector3 normal;
        public float distance;
        public Collider collider;
        public Transform transform => collider != null ? collider.transform : null;
        public Rigidbody rigidbody => collider != null ? collider.attachedRigidbody : null;
    }

    public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2, Acceleration = 5 }
    [Flags] public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4 }

    public abstract class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        public Rigidbody attachedRigidbody => GetComponentInParent<Rigidbody>();

        // Distance along a unit ray to the surface, with the normal there; a ray starting inside does not hit.
        internal abstract bool Intersect(Ray ray, out float distance, out Vector3 normal);
        internal abstract void Bounds(out Vector3 min, out Vector3 max);

        internal static bool SlabTest(Transform t, Vector3 center, Vector3 size, Ray ray, out float distance, out Vector3 normal)
        {
            distance = 0; normal = Vector3.zero;
            Vector3 o = t.InverseTransformPoint(ray.origin);
            Vector3 d = t.InverseTransformPoint(ray.origin + ray.direction) - o;
            Vector3 min = center - size * 0.5f, max = center + size * 0.5f;
            float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
            int axis = -1; float sign = 0;
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(d[i]) < 1E-9f)
                {
                    if (o[i] < min[i] || o[i] > max[i]) return false;
                    continue;
                }
                float t1 = (min[i] - o[i]) / d[i], t2 = (max[i] - o[i]) / d[i];
                float s = -1f;
                if (t1 > t2) { var x = t1; t1 = t2; t2 = x; s = 1f; }
                if (t1 > tmin) { tmin = t1; axis = i; sign = s; }
                if (t2 < tmax) tmax = t2;
                if (tmin > tmax) return false;
            }
            if (tmin < 0f || axis < 0) return false;
            distance = tmin;
            var n = Vector3.zero; n[axis] = sign;
            normal = t.TransformDirection(n).normalized;
            return true;
        }

        internal static void BoxBounds(Transform t, Vector3 center, Vector3 size, out Vector3 min, out Vector3 max)
        {
            min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
            max = -min;
            for (int i = 0; i < 8; i++)
            {
                var c = t.TransformPoint(center + Vector3.Scale(size * 0.5f, new Vector3((i & 1) == 0 ? -1 : 1, (i & 2) == 0 ? -1 : 1, (i & 4) == 0 ? -1 : 1)));
                for (int k = 0; k < 3; k++) { min[k] = Math.Min(min[k], c[k]); max[k] = Math.Max(max[k], c[k]); }
            }
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
        internal override bool Intersect(Ray ray, out float distance, out Vector3 normal) => SlabTest(transform, center, size, ray, out distance, out normal);
        internal override void Bounds(out Vector3 min, out Vector3 max) => BoxBounds(transform, center, size, out min, out max);
    }

    public class SphereCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;
        internal Vector3 WorldCenter => transform.TransformPoint(center);
        internal float WorldRadius { get { var s = transform.lossyScale; return radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z))); } }
        internal override bool Intersect(Ray ray, out float distance, out Vector3 normal)
        {
            distance = 0; normal = Vector3.zero;
            Vector3 oc = ray.origin - WorldCenter;
            float r = WorldRadius, b = Vector3.Dot(oc, ray.direction), c = oc.sqrMagnitude - r * r;
            if (c <= 0f) return false;
            float disc = b * b - c;
            if (disc < 0f) return false;
            distance = -b - (float)Math.Sqrt(disc);
            if (distance < 0f) return false;
            normal = (ray.GetPoint(distance) - WorldCenter).normalized;
            return true;
        }
        internal override void Bounds(out Vector3 min, out Vector3 max)
        {
            var r = WorldRadius; var c = WorldCenter;
            min = c - Vector3.one * r; max = c + Vector3.one * r;
        }
    }

    // Treated as an upright box of radius and height for raycasts and triggers.
    public class CharacterController : Collider
    {
        public Vector3 center;
        public float height = 2f;
        public float radius = 0.5f;
        public float stepOffset = 0.3f;
        public bool isGrounded { get; private set; }
        public Vector3 velocity { get; private set; }
        Vector3 Size => new Vector3(radius * 2, height, radius * 2);
        internal override bool Intersect(Ray ray, out float distance, out Vector3 normal) => SlabTest(transform, center, Size, ray, out distance, out normal);
        internal override void Bounds(out Vector3 min, out Vector3 max) => BoxBounds(transform, center, Size, out min, out max);

        // Moves by motion and stands on the first solid collider below the feet.
        public CollisionFlags Move(Vector3 motion)
        {
            var t = transform;
            Vector3 start = t.position, pos = start + motion;
            float feet = pos.y + center.y - height * 0.5f;
            isGrounded = false;
            var probe = new Ray(new Vector3(pos.x, pos.y + center.y + stepOffset, pos.z), Vector3.down);
            if (Physics.Cast(probe, height * 0.5f + stepOffset + 0.05f, ~0, c => !c.isTrigger && c.transform.root != t.root, out var hit)
                && hit.point.y >= feet - 0.05f)
            {
                pos.y += hit.point.y - feet;
                isGrounded = true;
            }
            t.position = pos;
            velocity = Time.deltaTime > 0f ? (pos - start) / Time.deltaTime : Vector3.zero;
            return isGrounded ? CollisionFlags.Below : CollisionFlags.None;
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 angularVelocity;
        public bool isKinematic;
        public float mass = 1f;
        public void AddForce(Vector3 force) => AddForce(force, ForceMode.Force);
        public void AddForce(Vector3 force, ForceMode mode)
        {
            if (isKinematic) return;
            switch (mode)
            {
                case ForceMode.Force: velocity += force / mass * Time.fixedDeltaTime; break;
                case ForceMode.Acceleration: velocity += force * Time.fixedDeltaTime; break;
                case ForceMode.Impulse: velocity += force / mass; break;
                default: velocity += force; break;
            }
        }
        /// <summary>
        /// Torque is divided by mass here, where Unity uses the inertia tensor, and Step never
        /// applies angularVelocity to the rotation.
        /// </summary>
        public void AddTorque(Vector3 torque) { if (!isKinematic) angularVelocity += torque / mass * Time.fixedDeltaTime; }
    }

    public static class Physics
    {
        public const int IgnoreRaycastLayer = 1 << 2;
        public const int DefaultRaycastLayers = ~IgnoreRaycastLayer;
        static readonly HashSet<(Collider, Collider)> s_Touching = new HashSet<(Collider, Collider)>();

        static IEnumerable<Collider> Colliders() => Engine.AllComponents<Collider>().Where(c => c.enabled);

        internal static bool Cast(Ray ray, float maxDistance, int mask, Func<Collider, bool> filter, out RaycastHit hit)
        {
            var all = CastAll(ray, maxDistance, mask, filter);
            hit = all.FirstOrDefault();
            return all.Length > 0;
        }

        static RaycastHit[] CastAll(Ray ray, float maxDistance, int mask, Func<Collider, bool> filter)
        {
            var hits = new List<RaycastHit>();
            foreach (var c in Colliders())
            {
                if ((mask & (1 << c.gameObject.layer)) == 0 || (filter != null && !filter(c))) continue;
                if (c.Intersect(ray, out float d, out Vector3 n) && d <= maxDistance)
                    hits.Add(new RaycastHit { point = ray.GetPoint(d), normal = n, distance = d, collider = c });
            }
            return hits.OrderBy(h => h.distance).ToArray();
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo) => Raycast(ray, out hitInfo, float.PositiveInfinity, DefaultRaycastLayers);
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) => Raycast(ray, out hitInfo, maxDistance, DefaultRaycastLayers);
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask) => Cast(ray, maxDistance, layerMask, null, out hitInfo);
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo) => Raycast(new Ray(origin, direction), out hitInfo);
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance) => Raycast(new Ray(origin, direction), out hitInfo, maxDistance);
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask) => Raycast(new Ray(origin, direction), out hitInfo, maxDistance, layerMask);
        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance) => Raycast(new Ray(origin, direction), out _, maxDistance);
        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers) => CastAll(ray, maxDistance, layerMask, null);
        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers) => CastAll(new Ray(origin, direction), maxDistance, layerMask, null);

        // One physics step: bodies move by their velocity, then trigger contacts are compared with the last step's.
        internal static void Step(float dt)
        {
            // No gravity, drag or collision response is applied and OnTriggerStay is never sent,
            // unlike Unity. Triggers are found by overlapping world-aligned bounds, not by the
            // collider shapes.
            foreach (var rb in Engine.AllComponents<Rigidbody>().ToList())
                if (!rb.isKinematic && rb.velocity != Vector3.zero) rb.transform.position += rb.velocity * dt;

            var all = Colliders().ToList();
            var moving = all.Where(c => c is CharacterController || c.attachedRigidbody != null).ToList();
            var now = new HashSet<(Collider, Collider)>();
            foreach (var trigger in all.Where(c => c.isTrigger))
            {
                trigger.Bounds(out var tmin, out var tmax);
                foreach (var other in moving)
                {
                    if (other == trigger || other.transform.root == trigger.transform.root && other.attachedRigidbody == trigger.attachedRigidbody) continue;
                    other.Bounds(out var omin, out var omax);
                    if (tmin.x <= omax.x && tmax.x >= omin.x && tmin.y <= omax.y && tmax.y >= omin.y && tmin.z <= omax.z && tmax.z >= omin.z)
                        now.Add((trigger, other));
                }
            }
            foreach (var pair in now.Where(p => !s_Touching.Contains(p)).ToList()) Notify(pair, "OnTriggerEnter");
            foreach (var pair in s_Touching.Where(p => !now.Contains(p)).ToList())
                if (pair.Item1 && pair.Item2) Notify(pair, "OnTriggerExit");
            s_Touching.Clear();
            s_Touching.UnionWith(now);
        }

        static void Notify((Collider trigger, Collider other) pair, string message)
        {
            Engine.SendMessage(pair.trigger.gameObject, message, pair.other);
            Engine.SendMessage(pair.other.gameObject, message, pair.trigger);
        }
    }
}
