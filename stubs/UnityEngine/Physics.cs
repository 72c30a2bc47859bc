// Stand-in for the Unity engine's physics: axis-aligned boxes, rays and rigidbodies moved by their
// velocity. Only what the scripts call.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Every collider is an axis-aligned box that ignores rotation, unlike Unity's colliders, which
    /// turn with their object.
    /// </summary>
    public class Collider : Component
    {
        // host: the box around the transform's position
        public Vector3 size = Vector3.one;
        public bool isTrigger;
    }

    /// <summary>
    /// Velocity only moves the body here, with no gravity and nothing to stop it. In Unity, a
    /// Rigidbody falls under gravity by default and is stopped by other colliders.
    /// </summary>
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool freezeRotation;
    }

    public class Collision
    {
        public Collider collider;
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
        public Vector3 normal;
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
    }

    public struct LayerMask { }

    public static class Physics
    {
        static IEnumerable<Collider> Colliders()
        {
            foreach (Component c in Engine.Components())
                if (c is Collider col) yield return col;
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance = Mathf.Infinity)
        {
            return Raycast(ray.origin, ray.direction, out hitInfo, distance);
        }

        // the nearest box the ray enters within distance; a box that holds the origin is skipped
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance)
        {
            hitInfo = new RaycastHit();
            Vector3 d = direction.normalized;
            float best = distance;
            foreach (Collider c in Colliders())
            {
                Vector3 lo = c.transform.position - c.size / 2, hi = c.transform.position + c.size / 2;
                float near = float.NegativeInfinity, far = float.PositiveInfinity;
                int axis = 0;
                bool miss = false;
                for (int i = 0; i < 3 && !miss; i++)
                {
                    if (Math.Abs(d[i]) < 1e-9f) { miss = origin[i] < lo[i] || origin[i] > hi[i]; continue; }
                    float t1 = (lo[i] - origin[i]) / d[i], t2 = (hi[i] - origin[i]) / d[i];
                    if (t1 > t2) { float t = t1; t1 = t2; t2 = t; }
                    if (t1 > near) { near = t1; axis = i; }
                    far = Math.Min(far, t2);
                    miss = near > far;
                }
                if (miss || near < 0 || near > best) continue;
                best = near;
                float[] n = new float[3];
                n[axis] = -Math.Sign(d[axis]);
                hitInfo = new RaycastHit { collider = c, point = origin + d * near, normal = new Vector3(n[0], n[1], n[2]) };
            }
            return hitInfo.collider != null;
        }

        public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo)
        {
            return Raycast(start, end - start, out hitInfo, (end - start).magnitude);
        }

        static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();

        static bool Overlap(Collider a, Collider b)
        {
            Vector3 d = a.transform.position - b.transform.position, s = (a.size + b.size) / 2;
            return Math.Abs(d.x) < s.x && Math.Abs(d.y) < s.y && Math.Abs(d.z) < s.z;
        }

        static void Touch(Collider a, Collider b, string message)
        {
            bool trigger = message == "OnTriggerEnter";
            Engine.Send(a.gameObject, message, trigger ? b : new Collision { collider = b });
            Engine.Send(b.gameObject, message, trigger ? a : new Collision { collider = a });
        }

        // host: one physics step
        internal static void Step()
        {
            foreach (Component c in Engine.Components())
                if (c is Rigidbody rb) rb.transform.position += rb.velocity * Time.deltaTime;
            List<Collider> all = new List<Collider>(Colliders());
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                {
                    Collider a = all[i], b = all[j];
                    if (!Overlap(a, b)) continue;
                    now.Add((a, b));
                    bool trigger = a.isTrigger || b.isTrigger;
                    // Any two overlapping colliders get messages, with or without a Rigidbody, and
                    // triggers never get OnTriggerStay or OnTriggerExit. Unity needs a Rigidbody
                    // on one side and sends both trigger messages.
                    if (!contacts.Contains((a, b))) Touch(a, b, trigger ? "OnTriggerEnter" : "OnCollisionEnter");
                    else if (!trigger) Touch(a, b, "OnCollisionStay");
                }
            foreach ((Collider a, Collider b) in contacts)
                if (!now.Contains((a, b)) && a && b && !a.isTrigger && !b.isTrigger) Touch(a, b, "OnCollisionExit");
            contacts = now;
        }
    }
}
