// Stand-in for the Unity engine API: physics (colliders as world-space boxes, rigidbodies, contact messages, raycasts).
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2, Acceleration = 5 }
    public enum RigidbodyInterpolation { None = 0, Interpolate = 1, Extrapolate = 2 }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }
        /// <summary>The host's: the world-space size of the box of a collider other than a BoxCollider
        /// (centred on its transform's position). A BoxCollider reads it as its own local size.</summary>
        public Vector3 size { get; set; } = Vector3.one;
        /// <summary>The world-space axis-aligned box this collider occupies.</summary>
        public virtual Bounds bounds { get { return new Bounds(transform.position, size); } }
        public Rigidbody attachedRigidbody
        {
            get
            {
                if (!Alive) return null;
                for (Transform t = transform; t != null; t = t.parent) { Rigidbody r = t.GetComponent<Rigidbody>(); if (r != null) return r; }
                return null;
            }
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        // The axis-aligned box around the rotated, scaled box.
        public override Bounds bounds
        {
            get
            {
                Transform t = transform;
                Quaternion q = t.rotation;
                Vector3 s = t.lossyScale;
                Vector3 h = Vector3.Scale(size, s) * 0.5f;
                Vector3 ax = q * Vector3.right, ay = q * Vector3.up, az = q * Vector3.forward;
                Vector3 e = new Vector3(
                    Math.Abs(ax.x * h.x) + Math.Abs(ay.x * h.y) + Math.Abs(az.x * h.z),
                    Math.Abs(ax.y * h.x) + Math.Abs(ay.y * h.y) + Math.Abs(az.y * h.z),
                    Math.Abs(ax.z * h.x) + Math.Abs(ay.z * h.y) + Math.Abs(az.z * h.z));
                return new Bounds(t.position + q * Vector3.Scale(center, s), e * 2f);
            }
        }
    }

    public class Rigidbody : Component
    {
        Vector3 accel, angularAccel;
        public Vector3 velocity { get; set; }
        public Vector3 angularVelocity { get; set; }
        public float mass { get; set; } = 1f;
        public float drag { get; set; }
        public float angularDrag { get; set; } = 0.05f;
        public bool useGravity { get; set; } = true;
        public bool isKinematic { get; set; }
        public RigidbodyInterpolation interpolation { get; set; }

        public void AddForce(Vector3 force) { AddForce(force, ForceMode.Force); }
        public void AddForce(Vector3 force, ForceMode mode)
        {
            if (isKinematic) return;
            switch (mode)
            {
                case ForceMode.Force: accel += force / mass; break;
                case ForceMode.Acceleration: accel += force; break;
                case ForceMode.Impulse: velocity += force / mass; break;
                default: velocity += force; break;
            }
        }
        public void AddForce(float x, float y, float z) { AddForce(new Vector3(x, y, z), ForceMode.Force); }
        public void AddForce(float x, float y, float z, ForceMode mode) { AddForce(new Vector3(x, y, z), mode); }
        // No inertia tensor here: torque acts as if the inertia were the mass.
        public void AddTorque(Vector3 torque) { AddTorque(torque, ForceMode.Force); }
        public void AddTorque(Vector3 torque, ForceMode mode)
        {
            if (isKinematic) return;
            switch (mode)
            {
                case ForceMode.Force: angularAccel += torque / mass; break;
                case ForceMode.Acceleration: angularAccel += torque; break;
                case ForceMode.Impulse: angularVelocity += torque / mass; break;
                default: angularVelocity += torque; break;
            }
        }

        /// <summary>
        /// Unlike Unity, this step never applies Physics.gravity, even when useGravity is true, and
        /// it resolves no contacts: bodies move only by their velocity and pass through each other.
        /// </summary>
        internal void Step(float dt)
        {
            if (isKinematic) { accel = angularAccel = Vector3.zero; return; }
            velocity = (velocity + accel * dt) * Mathf.Clamp01(1f - drag * dt);
            angularVelocity = Vector3.ClampMagnitude((angularVelocity + angularAccel * dt) * Mathf.Clamp01(1f - angularDrag * dt), 7f);
            accel = angularAccel = Vector3.zero;
            if (velocity != Vector3.zero) transform.position += velocity * dt;
            float w = angularVelocity.magnitude;
            if (w > 1e-6f) transform.rotation = Quaternion.AngleAxis(w * dt * Mathf.Rad2Deg, angularVelocity) * transform.rotation;
        }
    }

    public class ConstantForce : Behaviour
    {
        public Vector3 force { get; set; }
        public Vector3 relativeForce { get; set; }
    }

    public class Collision
    {
        internal Collision(Collider self, Collider other)
        {
            collider = other;
            rigidbody = other.attachedRigidbody;
            Rigidbody mine = self.attachedRigidbody;
            relativeVelocity = (mine != null ? mine.velocity : Vector3.zero) - (rigidbody != null ? rigidbody.velocity : Vector3.zero);
        }
        public Collider collider { get; private set; }
        public Rigidbody rigidbody { get; private set; }
        public Vector3 relativeVelocity { get; private set; }
        public GameObject gameObject { get { return rigidbody != null ? rigidbody.gameObject : collider != null ? collider.gameObject : null; } }
        public Transform transform { get { return rigidbody != null ? rigidbody.transform : collider != null ? collider.transform : null; } }
    }

    public struct RaycastHit
    {
        internal Collider m_Collider;
        public Vector3 point { get; set; }
        public Vector3 normal { get; set; }
        public float distance { get; set; }
        public Collider collider { get { return m_Collider; } }
        public Rigidbody rigidbody { get { return m_Collider != null ? m_Collider.attachedRigidbody : null; } }
        public Transform transform
        {
            get { Rigidbody r = rigidbody; return r != null ? r.transform : m_Collider != null ? m_Collider.transform : null; }
        }
    }

    public class Physics
    {
        public const int IgnoreRaycastLayer = 1 << 2;
        public const int DefaultRaycastLayers = ~IgnoreRaycastLayer;
        public const int AllLayers = ~0;
        public static Vector3 gravity { get; set; } = new Vector3(0f, -9.81f, 0f);
        public static bool queriesHitTriggers { get; set; } = true;

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
        {
            List<RaycastHit> hits = Cast(origin, direction, maxDistance, layerMask);
            hitInfo = hits.Count > 0 ? hits[0] : default(RaycastHit);
            return hits.Count > 0;
        }
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
        {
            return Raycast(ray.origin, ray.direction, out hitInfo, maxDistance, layerMask);
        }
        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
        {
            return Cast(origin, direction, maxDistance, layerMask).ToArray();
        }
        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
        {
            return RaycastAll(ray.origin, ray.direction, maxDistance, layerMask);
        }

        // Slab test against every enabled collider's box; a ray starting inside a box does not hit it. Nearest first.
        static List<RaycastHit> Cast(Vector3 origin, Vector3 direction, float maxDistance, int layerMask)
        {
            var hits = new List<RaycastHit>();
            Vector3 d = direction.normalized;
            if (d == Vector3.zero) return hits;
            foreach (Collider c in Engine.All<Collider>())
            {
                if (!c.Alive || !c.enabled || (c.isTrigger && !queriesHitTriggers) || ((1 << c.gameObject.layer) & layerMask) == 0) continue;
                Bounds b = c.bounds;
                Vector3 lo = b.min, hi = b.max;
                float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
                int axis = -1;
                for (int i = 0; i < 3 && tmin <= tmax; i++)
                {
                    if (d[i] == 0f) { if (origin[i] < lo[i] || origin[i] > hi[i]) tmax = float.NegativeInfinity; continue; }
                    float t1 = (lo[i] - origin[i]) / d[i], t2 = (hi[i] - origin[i]) / d[i];
                    if (t1 > t2) { float s = t1; t1 = t2; t2 = s; }
                    if (t1 > tmin) { tmin = t1; axis = i; }
                    if (t2 < tmax) tmax = t2;
                }
                if (axis < 0 || tmin > tmax || tmin < 0f || tmin > maxDistance) continue;
                Vector3 n = Vector3.zero;
                n[axis] = d[axis] > 0f ? -1f : 1f;
                hits.Add(new RaycastHit { m_Collider = c, point = origin + d * tmin, normal = n, distance = tmin });
            }
            hits.Sort((p, q) => p.distance.CompareTo(q.distance));
            return hits;
        }

        // A pair of colliders, the same whichever way round, compared by reference.
        struct Pair : IEquatable<Pair>
        {
            public Collider a, b;
            public bool Equals(Pair o)
            {
                return (ReferenceEquals(a, o.a) && ReferenceEquals(b, o.b)) || (ReferenceEquals(a, o.b) && ReferenceEquals(b, o.a));
            }
            public override bool Equals(object o) { return o is Pair p && Equals(p); }
            public override int GetHashCode() { return RuntimeHelpers.GetHashCode(a) ^ RuntimeHelpers.GetHashCode(b); }
        }

        // Overlapping pairs of the last step; the value says whether it is a trigger contact.
        static Dictionary<Pair, bool> contacts = new Dictionary<Pair, bool>();

        /// <summary>One fixed step: moves rigidbodies, then sends the contact messages of pairs that ended, then of those that began overlapping.</summary>
        internal static void EngineStep()
        {
            float dt = Time.fixedDeltaTime;
            foreach (ConstantForce cf in Engine.All<ConstantForce>())
            {
                Rigidbody r = cf.Alive && cf.enabled ? cf.GetComponent<Rigidbody>() : null;
                if (r != null) r.AddForce(cf.force + cf.transform.rotation * cf.relativeForce);
            }
            foreach (Rigidbody r in Engine.All<Rigidbody>()) if (r.Alive) r.Step(dt);

            var live = new List<(Collider c, Bounds b, Rigidbody r)>();
            foreach (Collider c in Engine.All<Collider>()) if (c.Alive && c.enabled) live.Add((c, c.bounds, c.attachedRigidbody));
            live.Sort((p, q) => p.b.min.x.CompareTo(q.b.min.x));
            var now = new Dictionary<Pair, bool>();
            for (int i = 0; i < live.Count; i++)
                for (int j = i + 1; j < live.Count; j++)
                {
                    var p = live[i]; var q = live[j];
                    if (q.b.min.x > p.b.max.x) break;
                    if (p.r != null && ReferenceEquals(p.r, q.r)) continue;
                    if (!p.b.Intersects(q.b)) continue;
                    bool trigger = p.c.isTrigger || q.c.isTrigger;
                    // Unity sends trigger messages only when at least one side has a rigidbody,
                    // but a trigger pair with no rigidbody still counts here. A non-trigger pair
                    // needs just one rigidbody here, even a kinematic one, while Unity sends no
                    // collision messages between a kinematic body and a static or kinematic
                    // collider.
                    if (!trigger && p.r == null && q.r == null) continue;
                    var key = new Pair { a = p.c, b = q.c };
                    now[key] = contacts.TryGetValue(key, out bool was) ? was : trigger;
                }
            Dictionary<Pair, bool> before = contacts;
            contacts = now;
            // Only enter and exit messages are sent here; Unity also sends OnCollisionStay and
            // OnTriggerStay on every step that a pair keeps overlapping.
            foreach (var kv in before) if (!now.ContainsKey(kv.Key)) Send(kv.Key, kv.Value, false);
            foreach (var kv in now) if (!before.ContainsKey(kv.Key)) Send(kv.Key, kv.Value, true);
        }

        static void Send(Pair p, bool trigger, bool enter)
        {
            string msg = trigger ? (enter ? "OnTriggerEnter" : "OnTriggerExit") : (enter ? "OnCollisionEnter" : "OnCollisionExit");
            Deliver(p.a, p.b, msg, trigger);
            Deliver(p.b, p.a, msg, trigger);
        }

        // As in Unity, the message goes to the collider's object and to its rigidbody's object if that is another one.
        static void Deliver(Collider self, Collider other, string msg, bool trigger)
        {
            GameObject g = self.gameObject;
            if (!g || !g.activeInHierarchy) return;
            object arg = trigger ? (object)other : new Collision(self, other);
            Rigidbody r = self.attachedRigidbody;
            g.SendMessage(msg, arg, SendMessageOptions.DontRequireReceiver);
            if (r != null && r.gameObject != g && r.gameObject.activeInHierarchy)
                r.gameObject.SendMessage(msg, arg, SendMessageOptions.DontRequireReceiver);
        }
    }
}
