// Stand-in for the Unity engine's physics (UnityEngine, plain): bodies fall and move by their velocity
// and stand on the colliders beneath them (nothing blocks sideways); casts and triggers treat every
// collider as an axis-aligned box.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode
    {
        Force,
        Impulse
    }

    public enum RigidbodyConstraints
    {
        None,
        FreezeRotation
    }

    public class Rigidbody : Component
    {
        internal Vector3 pendingVelocity;

        public Vector3 velocity { get; set; }
        public float mass { get; set; } = 1;
        public bool useGravity { get; set; } = true;
        public bool isKinematic { get; set; }
        public RigidbodyConstraints constraints { get; set; }
        public float angularDrag { get; set; }

        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            pendingVelocity += mode == ForceMode.Impulse ? force / mass : force * Physics.StepTime / mass;
        }
    }

    public abstract class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }
        public abstract Bounds bounds { get; }

        internal Rigidbody attachedRigidbody
        {
            get
            {
                for (var t = transform; t != null; t = t.parent)
                {
                    var body = t.GetComponent<Rigidbody>();
                    if (body) return body;
                }

                return null;
            }
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;

        public override Bounds bounds
        {
            get
            {
                // Rotation is ignored here: the box keeps its unrotated extents, unlike Unity,
                // whose bounds enclose the turned box.
                var scale = transform.lossyScale;
                var box = Vector3.Scale(scale, size);
                return new Bounds(transform.position + Vector3.Scale(scale, center),
                    new Vector3(Math.Abs(box.x), Math.Abs(box.y), Math.Abs(box.z)));
            }
        }
    }

    public class SpringJoint : Component
    {
        public Rigidbody connectedBody;
        public bool enableCollision;
        public float spring;
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public Transform transform => collider?.transform;
    }

    public static class Physics
    {
        internal const float StepTime = Engine.StepTime;
        private static readonly Vector3 Gravity = new Vector3(0, -9.81f, 0);
        private static HashSet<(Collider, Collider)> _touching = new HashSet<(Collider, Collider)>();

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask) =>
            Cast(ray.origin, Vector3.zero, ray.direction, maxDistance, layerMask, out hitInfo);

        public static bool Raycast(Ray ray, float maxDistance, int layerMask) => Raycast(ray, out _, maxDistance, layerMask);

        // The sphere is tested as its enclosing box.
        public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask) =>
            Cast(origin, Vector3.one * radius, direction, maxDistance, layerMask, out hitInfo);

        public static int BoxCastNonAlloc(Vector3 center, Vector3 halfExtents, Vector3 direction, RaycastHit[] results,
            Quaternion orientation, float maxDistance, int layerMask)
        {
            // orientation is not used here, so the box stays axis-aligned, unlike Unity, which
            // turns the cast box by it.
            var hits = Hits(center, halfExtents, direction.normalized, maxDistance, layerMask).Take(results.Length).ToList();
            for (var i = 0; i < hits.Count; i++) results[i] = new RaycastHit { collider = hits[i] };
            return hits.Count;
        }

        private static bool Cast(Vector3 origin, Vector3 halfExtents, Vector3 direction, float maxDistance, int layerMask, out RaycastHit hitInfo)
        {
            // A ray or sphere that starts inside a collider hits it here, unlike Unity's Raycast
            // and SphereCast, which miss colliders they start in.
            hitInfo = new RaycastHit { collider = Hits(origin, halfExtents, direction.normalized, maxDistance, layerMask).FirstOrDefault() };
            return hitInfo.collider != null;
        }

        private static IEnumerable<Collider> Live() =>
            Engine.Find<Collider>(false).Where(c => c.enabled);

        // Nearest first; a cast that starts inside a box hits it at distance 0.
        private static IEnumerable<Collider> Hits(Vector3 origin, Vector3 halfExtents, Vector3 direction, float maxDistance, int layerMask)
        {
            var hits = new List<(float, Collider)>();
            foreach (var collider in Live().Where(c => (layerMask & (1 << c.gameObject.layer)) != 0))
            {
                var box = collider.bounds;
                float near = 0, far = maxDistance;
                var hit = true;
                for (var i = 0; i < 3 && hit; i++)
                {
                    float min = box.min[i] - halfExtents[i], max = box.max[i] + halfExtents[i];
                    if (Math.Abs(direction[i]) < 1e-6f)
                    {
                        hit = origin[i] >= min && origin[i] <= max;
                        continue;
                    }

                    float t1 = (min - origin[i]) / direction[i], t2 = (max - origin[i]) / direction[i];
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                    hit = near <= far;
                }

                if (hit) hits.Add((near, collider));
            }

            return hits.OrderBy(h => h.Item1).Select(h => h.Item2);
        }

        private static bool Overlap(Bounds a, Bounds b, bool sideways = false)
        {
            for (var i = 0; i < 3; i++)
                if ((i != 1 || !sideways) && (a.min[i] >= b.max[i] || a.max[i] <= b.min[i])) return false;
            return true;
        }

        internal static void Simulate(float deltaTime)
        {
            var colliders = Live().ToList();
            foreach (var body in Engine.Find<Rigidbody>(false).Where(b => !b.isKinematic).ToList())
            {
                body.velocity += body.pendingVelocity + (body.useGravity ? Gravity * deltaTime : Vector3.zero);
                body.pendingVelocity = Vector3.zero;
                body.transform.position += body.velocity * deltaTime;
                Stand(body, colliders);
            }

            var touching = new HashSet<(Collider, Collider)>();
            for (var i = 0; i < colliders.Count; i++)
            for (var j = i + 1; j < colliders.Count; j++)
            {
                Collider a = colliders[i], b = colliders[j];
                Rigidbody bodyA = a.attachedRigidbody, bodyB = b.attachedRigidbody;
                if ((a.isTrigger || b.isTrigger) && (bodyA || bodyB) && !(bodyA && bodyA == bodyB) && Overlap(a.bounds, b.bounds))
                    touching.Add((a, b));
            }

            // Only enter and exit are sent here; Unity also sends OnTriggerStay each physics step
            // while a pair touches.
            foreach (var pair in touching.Where(p => !_touching.Contains(p)).ToList()) Notify("OnTriggerEnter", pair);
            // As in Unity, a collider that is disabled or destroyed while touching sends no exit.
            var live = Live().ToList();
            foreach (var pair in _touching.Where(p => !touching.Contains(p) && live.Contains(p.Item1) && live.Contains(p.Item2)).ToList())
                Notify("OnTriggerExit", pair);
            _touching = touching;
        }

        // A body stands on the highest non-trigger box under it whose top is below the body's middle.
        private static void Stand(Rigidbody body, List<Collider> colliders)
        {
            var own = body.GetComponent<Collider>();
            if (own == null) return;
            var feet = own.bounds;
            var top = colliders.Where(c => !c.isTrigger && c.attachedRigidbody != body && Overlap(c.bounds, feet, true))
                .Select(c => c.bounds.max.y).Where(y => y >= feet.min.y && y <= feet.center.y).DefaultIfEmpty(float.NaN).Max();
            if (float.IsNaN(top)) return;
            body.transform.position += new Vector3(0, top - feet.min.y, 0);
            if (body.velocity.y < 0) body.velocity = new Vector3(body.velocity.x, 0, body.velocity.z);
        }

        private static void Notify(string message, (Collider, Collider) pair)
        {
            Send(message, pair.Item1, pair.Item2);
            Send(message, pair.Item2, pair.Item1);
        }

        // To the scripts on the collider's object and on its Rigidbody's object.
        private static void Send(string message, Collider collider, Collider other)
        {
            var body = collider.attachedRigidbody;
            var owners = body && body.gameObject != collider.gameObject ? new[] { collider.gameObject, body.gameObject } : new[] { collider.gameObject };
            foreach (var behaviour in owners.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList())
                if (Engine.Runs(behaviour)) Engine.Send(behaviour, message, other);
        }
    }
}
