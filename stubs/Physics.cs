// Stand-in for the Unity engine, not Unity's code: plain physics with axis-aligned boxes, no
// gravity and no collision response; only the members that src/ and the start call.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;

        internal virtual Vector3 boxCenter => Vector3.zero;
        internal virtual Vector3 boxSize => Vector3.one;
        internal bool live => enabled && !destroyed && gameObject.activeInHierarchy && gameObject.inScene;

        /// <summary>The world box, axis-aligned, from the transform's position and scale.</summary>
        internal void Box(out Vector3 min, out Vector3 max)
        {
            Vector3 scale = transform.lossyScale;
            Vector3 center = transform.position + Vector3.Scale(boxCenter, scale);
            Vector3 size = Vector3.Scale(boxSize, scale);
            Vector3 half = new Vector3(Math.Abs(size.x), Math.Abs(size.y), Math.Abs(size.z)) / 2;
            min = center - half;
            max = center + half;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
        internal override Vector3 boxCenter => center;
        internal override Vector3 boxSize => size;
    }

    /// <summary>A unit box.</summary>
    public class MeshCollider : Collider
    {
        /// <summary>
        /// convex is only stored here and changes nothing in the box or the casts.
        /// </summary>
        public bool convex;
    }

    public class CharacterJoint : Component
    {
        public bool enableProjection;
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 angularVelocity;
        public float mass = 1;
        public bool isKinematic;
        public float maxAngularVelocity = 7;

        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            if (!isKinematic) velocity += Change(force, mode);
        }

        public void AddTorque(float x, float y, float z, ForceMode mode = ForceMode.Force)
        {
            if (isKinematic) return;
            angularVelocity += Change(new Vector3(x, y, z), mode);
            if (angularVelocity.magnitude > maxAngularVelocity) angularVelocity = angularVelocity.normalized * maxAngularVelocity;
        }

        public void AddRelativeTorque(Vector3 torque, ForceMode mode = ForceMode.Force)
        {
            Vector3 t = transform.rotation * torque;
            AddTorque(t.x, t.y, t.z, mode);
        }

        Vector3 Change(Vector3 f, ForceMode mode)
        {
            switch (mode) {
                case ForceMode.Force: return f * (Physics.fixedStep / mass);
                case ForceMode.Acceleration: return f * Physics.fixedStep;
                case ForceMode.Impulse: return f / mass;
                default: return f;
            }
        }
    }

    public class Collision
    {
        public GameObject gameObject { get; internal set; }
    }

    public struct Ray
    {
        public Vector3 origin, direction;

        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
        public Vector3 normal;
        public float distance;
        public Transform transform => collider.transform;
    }

    public static class Physics
    {
        /// <summary>
        /// The step is fixed here, unlike Unity's Time.fixedDeltaTime, which can be changed and has
        /// the same 0.02 seconds as its default.
        /// </summary>
        internal const float fixedStep = 0.02f;
        static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) => First(Cast(ray.origin, 0, ray.direction, maxDistance, false), out hitInfo);
        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance) => Cast(ray.origin, 0, ray.direction, maxDistance, false);
        public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float maxDistance) => First(Cast(origin, radius, direction, maxDistance, false), out hitInfo);

        /// <summary>Layer masks are ignored. Colliders the sphere holds at its start come first, at distance 0.</summary>
        public static RaycastHit[] SphereCastAll(Vector3 origin, float radius, Vector3 direction, float maxDistance, int layerMask = ~0) => Cast(origin, radius, direction, maxDistance, true);

        static bool First(RaycastHit[] hits, out RaycastHit hitInfo)
        {
            hitInfo = hits.FirstOrDefault();
            return hits.Length > 0;
        }

        /// <summary>
        /// Sweeps against every live collider's box, nearest first. A collider that holds the start
        /// is skipped, or reported at distance 0 when overlaps are asked for.
        /// </summary>
        static RaycastHit[] Cast(Vector3 origin, float radius, Vector3 direction, float maxDistance, bool overlaps)
        {
            Vector3 dir = direction.normalized;
            var hits = new List<RaycastHit>();
            foreach (Collider c in Colliders()) {
                c.Box(out Vector3 min, out Vector3 max);
                Vector3 nearest = new Vector3(Mathf.Clamp(origin.x, min.x, max.x), Mathf.Clamp(origin.y, min.y, max.y), Mathf.Clamp(origin.z, min.z, max.z));
                if ((nearest - origin).magnitude <= radius) {
                    // The point is the sweep origin here, where Unity gives the zero vector for a
                    // collider that the sphere holds at its start.
                    if (overlaps) hits.Add(new RaycastHit { collider = c, point = origin, normal = -dir });
                    continue;
                }
                float enter = 0, exit = maxDistance;
                int axis = -1;
                for (int i = 0; i < 3; i++) {
                    float o = Get(origin, i), d = Get(dir, i), lo = Get(min, i) - radius, hi = Get(max, i) + radius;
                    if (Math.Abs(d) < 1e-9f) {
                        if (o < lo || o > hi) exit = -1;
                        continue;
                    }
                    float t1 = (lo - o) / d, t2 = (hi - o) / d;
                    if (t1 > t2) (t1, t2) = (t2, t1);
                    if (t1 > enter) { enter = t1; axis = i; }
                    exit = Math.Min(exit, t2);
                }
                if (axis < 0 || enter > exit) continue;
                var normal = new Vector3(axis == 0 ? -Math.Sign(dir.x) : 0, axis == 1 ? -Math.Sign(dir.y) : 0, axis == 2 ? -Math.Sign(dir.z) : 0);
                hits.Add(new RaycastHit { collider = c, point = origin + dir * enter + normal * -radius, normal = normal, distance = enter });
            }
            return hits.OrderBy(h => h.distance).ToArray();
        }

        static float Get(Vector3 v, int i) => i == 0 ? v.x : i == 1 ? v.y : v.z;

        static Collider[] Colliders() => Engine.Scene.SelectMany(g => g.components.OfType<Collider>()).Where(c => c.live).ToArray();

        internal static void Reset() => contacts.Clear();

        /// <summary>
        /// One fixed step: bodies that aren't kinematic move by their velocity; then trigger and
        /// collision messages for the boxes that started or stopped overlapping.
        /// </summary>
        internal static void Step()
        {
            foreach (Rigidbody body in Engine.Scene.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Rigidbody>()).Where(b => !b.isKinematic).ToArray()) {
                // Only the position moves: angularVelocity never turns a body here, while Unity
                // rotates a body by it each step.
                body.transform.position += body.velocity * fixedStep;
            }
            Collider[] colliders = Colliders();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Length; i++) {
                for (int j = i + 1; j < colliders.Length; j++) {
                    Collider a = colliders[i], b = colliders[j];
                    Rigidbody bodyA = a.GetComponent<Rigidbody>(), bodyB = b.GetComponent<Rigidbody>();
                    bool trigger = a.isTrigger || b.isTrigger;
                    bool counts = trigger ? bodyA || bodyB : bodyA && !bodyA.isKinematic || bodyB && !bodyB.isKinematic;
                    if (a.gameObject == b.gameObject || !counts || !Overlap(a, b)) continue;
                    now.Add((a, b));
                    if (contacts.Contains((a, b))) continue;
                    if (trigger) {
                        Engine.SendAll(a.gameObject, "OnTriggerEnter", b);
                        Engine.SendAll(b.gameObject, "OnTriggerEnter", a);
                    } else {
                        Engine.SendAll(a.gameObject, "OnCollisionEnter", new Collision { gameObject = b.gameObject });
                        Engine.SendAll(b.gameObject, "OnCollisionEnter", new Collision { gameObject = a.gameObject });
                    }
                }
            }
            // Only OnTriggerExit goes out when a pair parts; unlike Unity, no OnCollisionExit is
            // sent, and no Stay message while a pair keeps touching.
            foreach ((Collider a, Collider b) in contacts.Where(p => !now.Contains(p) && p.Item1.live && p.Item2.live && (p.Item1.isTrigger || p.Item2.isTrigger)).ToArray()) {
                Engine.SendAll(a.gameObject, "OnTriggerExit", b);
                Engine.SendAll(b.gameObject, "OnTriggerExit", a);
            }
            contacts = now;
        }

        static bool Overlap(Collider a, Collider b)
        {
            a.Box(out Vector3 minA, out Vector3 maxA);
            b.Box(out Vector3 minB, out Vector3 maxB);
            return minA.x <= maxB.x && minB.x <= maxA.x && minA.y <= maxB.y && minB.y <= maxA.y && minA.z <= maxB.z && minB.z <= maxA.z;
        }
    }
}
