// Stand-in for Unity's physics and camera, plain: boxes bounded in world space, bodies moved by
// their velocity, trigger and collision messages, rays. Written from the game's callers; not Unity's code.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum RigidbodyConstraints { None = 0, FreezeRotation = 112 }

    public class Rigidbody : Component
    {
        public Vector3 velocity, angularVelocity;
        public bool isKinematic;
        public RigidbodyConstraints constraints;
        public float mass = 1f;
        Vector3 force;

        /// <summary>Added to the velocity, as force x step / mass, in the next physics step.</summary>
        public void AddForce(Vector3 f) => force += f;

        /// <summary>
        /// Velocity gets only the added force; there is no gravity or drag, and rotation never
        /// moves, so angularVelocity and constraints are never read, unlike Unity, where a body
        /// falls under gravity by default.
        /// </summary>
        internal void Step(float dt)
        {
            if (!isKinematic)
            {
                velocity += force * dt / mass;
                transform.position += velocity * dt;
            }
            force = Vector3.zero;
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        public Rigidbody attachedRigidbody => GetComponentInParent<Rigidbody>();
    }

    public class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public Vector3 size = new Vector3(1, 1, 1);

        /// <summary>The eight corners through the transform, bounded.</summary>
        internal void Bounds(out Vector3 min, out Vector3 max)
        {
            min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
            max = -min;
            Vector3 p = transform.position;
            Quaternion r = transform.rotation;
            for (int i = 0; i < 8; i++)
            {
                var corner = new Vector3((i & 1) == 0 ? -0.5f : 0.5f, (i & 2) == 0 ? -0.5f : 0.5f, (i & 4) == 0 ? -0.5f : 0.5f);
                // Size is not multiplied by the transform's scale, unlike Unity, where a box
                // collider grows with its object's scale.
                Vector3 w = p + r * (center + new Vector3(corner.x * size.x, corner.y * size.y, corner.z * size.z));
                min = new Vector3(Math.Min(min.x, w.x), Math.Min(min.y, w.y), Math.Min(min.z, w.z));
                max = new Vector3(Math.Max(max.x, w.x), Math.Max(max.y, w.y), Math.Max(max.z, w.z));
            }
        }

        internal bool Live => enabled && !destroyed && gameObject.inScene && gameObject.activeInHierarchy;
    }

    public class Collision
    {
        public Collider collider { get; }
        public GameObject gameObject => collider.gameObject;
        internal Collision(Collider other) { collider = other; }
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public Transform transform => collider?.transform;
    }

    public static class Physics
    {
        static HashSet<(BoxCollider, BoxCollider)> touching = new HashSet<(BoxCollider, BoxCollider)>();

        internal static void Reset() => touching.Clear();

        static List<BoxCollider> LiveColliders()
        {
            var list = new List<BoxCollider>();
            foreach (Component c in Engine.components) if (c is BoxCollider b && b.Live) list.Add(b);
            return list;
        }

        /// <summary>Moves the bodies, then sends enter and stay messages for the pairs that overlap.</summary>
        internal static void Step(float dt)
        {
            foreach (Component c in Engine.components.ToArray())
                if (c is Rigidbody rb && rb.gameObject.inScene && rb.gameObject.activeInHierarchy) rb.Step(dt);

            List<BoxCollider> all = LiveColliders();
            var boxes = new (Vector3 min, Vector3 max, Rigidbody body)[all.Count];
            for (int i = 0; i < all.Count; i++)
            {
                all[i].Bounds(out boxes[i].min, out boxes[i].max);
                boxes[i].body = all[i].attachedRigidbody;
            }
            var now = new HashSet<(BoxCollider, BoxCollider)>();
            var events = new List<(BoxCollider a, BoxCollider b, bool enter)>();
            for (int i = 0; i < all.Count; i++)
            {
                if (boxes[i].body == null) continue;
                for (int j = 0; j < all.Count; j++)
                {
                    if (i == j || (boxes[j].body != null && (j < i || boxes[j].body == boxes[i].body))) continue;
                    // Pairs overlap by the world-aligned bounds of each box, so a rotated box
                    // reaches wider than in Unity, which tests the oriented boxes.
                    if (!Overlap(boxes[i].min, boxes[i].max, boxes[j].min, boxes[j].max)) continue;
                    var key = all[i].id < all[j].id ? (all[i], all[j]) : (all[j], all[i]);
                    now.Add(key);
                    bool enter = !touching.Contains(key);
                    if (enter || key.Item1.isTrigger || key.Item2.isTrigger) events.Add((key.Item1, key.Item2, enter));
                }
            }
            // Pairs that stop touching get no message, and solid pairs get no stay message, unlike
            // Unity, which sends OnTriggerExit, OnCollisionExit and OnCollisionStay.
            touching = now;
            foreach (var e in events)
            {
                if (!e.a.Live || !e.b.Live) continue;
                bool trigger = e.a.isTrigger || e.b.isTrigger;
                if (trigger)
                {
                    string message = e.enter ? "OnTriggerEnter" : "OnTriggerStay";
                    Tell(e.a, message, e.b);
                    if (e.a.Live && e.b.Live) Tell(e.b, message, e.a);
                }
                else if (e.enter)
                {
                    Tell(e.a, "OnCollisionEnter", new Collision(e.b));
                    if (e.a.Live && e.b.Live) Tell(e.b, "OnCollisionEnter", new Collision(e.a));
                }
            }
        }

        static bool Overlap(Vector3 aMin, Vector3 aMax, Vector3 bMin, Vector3 bMax) =>
            aMin.x < bMax.x && bMin.x < aMax.x && aMin.y < bMax.y && bMin.y < aMax.y && aMin.z < bMax.z && bMin.z < aMax.z;

        /// <summary>To every behaviour of the collider's object, enabled or not, as Unity does.</summary>
        static void Tell(Collider to, string message, object arg)
        {
            foreach (Component c in to.gameObject.components.ToArray())
                if (c is MonoBehaviour mb && mb.awoken) Engine.Send(mb, message, arg);
        }

        /// <summary>The nearest enabled collider on the ray, triggers included.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            hitInfo = default;
            float best = float.MaxValue;
            foreach (BoxCollider b in LiveColliders())
            {
                b.Bounds(out Vector3 min, out Vector3 max);
                if (Slab(ray, min, max, out float t) && t < best)
                {
                    best = t;
                    hitInfo = new RaycastHit { collider = b };
                }
            }
            return hitInfo.collider != null;
        }

        static bool Slab(Ray ray, Vector3 min, Vector3 max, out float t)
        {
            // Near starts at 0, so a ray that starts inside a box hits it at distance 0, unlike
            // Unity's Raycast, which does not report a collider the ray starts inside.
            double near = 0, far = double.MaxValue;
            float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
            float[] lo = { min.x, min.y, min.z }, hi = { max.x, max.y, max.z };
            t = 0;
            for (int k = 0; k < 3; k++)
            {
                if (Math.Abs(d[k]) < 1e-9)
                {
                    if (o[k] < lo[k] || o[k] > hi[k]) return false;
                    continue;
                }
                double t1 = (lo[k] - o[k]) / d[k], t2 = (hi[k] - o[k]) / d[k];
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
                if (near > far) return false;
            }
            t = (float)near;
            return true;
        }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;

        /// <summary>The enabled camera tagged MainCamera on an active object.</summary>
        public static Camera main
        {
            get
            {
                foreach (Component c in Engine.components)
                    if (c is Camera cam && cam.isActiveAndEnabled && cam.gameObject.inScene && cam.CompareTag("MainCamera")) return cam;
                return null;
            }
        }

        float TanHalf => (float)Math.Tan(fieldOfView * Math.PI / 360.0);
        float Aspect => (float)Screen.width / Screen.height;

        public Ray ScreenPointToRay(Vector3 p)
        {
            float nx = p.x / Screen.width * 2f - 1f, ny = p.y / Screen.height * 2f - 1f;
            var local = new Vector3(nx * TanHalf * Aspect, ny * TanHalf, 1f);
            return new Ray(transform.position, transform.rotation * local);
        }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (p - transform.position);
            float nx = local.x / (local.z * TanHalf * Aspect), ny = local.y / (local.z * TanHalf);
            return new Vector3((nx + 1f) / 2f * Screen.width, (ny + 1f) / 2f * Screen.height, local.z);
        }
    }
}
