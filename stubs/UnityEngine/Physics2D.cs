// A stand-in for the Unity engine: 2D bodies, box colliders, queries and trigger messages.
// There is no collision response: bodies pass through each other.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum RigidbodyType2D { Dynamic, Kinematic, Static }

    public enum ForceMode2D { Force, Impulse }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity { get; set; }
        public RigidbodyType2D bodyType { get; set; }
        public bool simulated { get; set; } = true;
        public float mass { get; set; } = 1;
        public float gravityScale { get; set; } = 1;

        /// <summary>
        /// Velocity changes at once and for any body type; in Unity a force is applied at the next
        /// physics step and does not move Kinematic bodies.
        /// </summary>
        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force) =>
            velocity += force / mass * (mode == ForceMode2D.Impulse ? 1 : Time.deltaTime);

        internal void Step(float seconds)
        {
            if (!simulated || bodyType == RigidbodyType2D.Static || !gameObject.activeInHierarchy)
                return;
            if (bodyType == RigidbodyType2D.Dynamic)
                velocity += Vector2.down * 9.81f * gravityScale * seconds;
            transform.position += (Vector3)(velocity * seconds);
        }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger { get; set; }

        /// <summary>Out of physics while its object is inactive or its body is not simulated.</summary>
        internal bool inPhysics =>
            enabled && gameObject.activeInHierarchy && (GetComponent<Rigidbody2D>()?.simulated ?? true);
    }

    /// <summary>A box placed by its transform's position and rotation about z.</summary>
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = new Vector2(1, 1);

        /// <summary>
        /// The box has no offset and its size ignores the transform's scale, unlike Unity's
        /// BoxCollider2D.
        /// </summary>
        Vector2 center => transform.position;

        (Vector2 u, Vector2 v) axes
        {
            get
            {
                Vector2 u = transform.rotation * Vector3.right;
                u /= u.magnitude;
                return (u, new Vector2(-u.y, u.x));
            }
        }

        float Reach(Vector2 axis)
        {
            var (u, v) = axes;
            return MathF.Abs(Vector2.Dot(u, axis)) * size.x / 2 + MathF.Abs(Vector2.Dot(v, axis)) * size.y / 2;
        }

        internal bool Overlaps(BoxCollider2D other)
        {
            var between = other.center - center;
            var (u, v) = axes;
            var (otherU, otherV) = other.axes;
            return new[] { u, v, otherU, otherV }
                .All(axis => MathF.Abs(Vector2.Dot(between, axis)) <= Reach(axis) + other.Reach(axis));
        }

        internal bool Touches(Vector2 point, float radius)
        {
            var local = point - center;
            var axis = axes;
            float u = Vector2.Dot(local, axis.u), v = Vector2.Dot(local, axis.v);
            var nearest = new Vector2(u - Math.Clamp(u, -size.x / 2, size.x / 2), v - Math.Clamp(v, -size.y / 2, size.y / 2));
            return nearest.magnitude <= radius;
        }

        /// <summary>Slab test in the box's own axes; a ray starting inside hits at distance 0.</summary>
        internal bool Raycast(Vector2 origin, Vector2 direction, float maxDistance, out float distance, out Vector2 normal)
        {
            var local = origin - center;
            float near = float.NegativeInfinity, far = float.PositiveInfinity;
            normal = direction * -1;
            distance = 0;
            var (u, v) = axes;
            foreach (var (axis, half) in new[] { (u, size.x / 2), (v, size.y / 2) })
            {
                float o = Vector2.Dot(local, axis), d = Vector2.Dot(direction, axis);
                if (MathF.Abs(d) < 1e-9f)
                {
                    if (MathF.Abs(o) > half)
                        return false;
                    continue;
                }
                float t1 = (-half - o) / d, t2 = (half - o) / d;
                if (t1 > t2)
                    (t1, t2) = (t2, t1);
                if (t1 > near)
                {
                    near = t1;
                    normal = axis * -MathF.Sign(d);
                }
                far = MathF.Min(far, t2);
            }
            if (near > far || far < 0 || near > maxDistance)
                return false;
            if (near < 0)
                normal = direction * -1;
            distance = MathF.Max(near, 0);
            return true;
        }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
        public Vector2 point { get; internal set; }
        public Vector2 normal { get; internal set; }
        public float distance { get; internal set; }

        public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
    }

    public struct LayerMask
    {
        public int value;
        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
    }

    public static class Physics2D
    {
        const int ignoreRaycastLayer = 2;
        static HashSet<(BoxCollider2D, BoxCollider2D)> touching = new HashSet<(BoxCollider2D, BoxCollider2D)>();

        static List<BoxCollider2D> Colliders(int layerMask) => Engine.objects
            .SelectMany(o => o.components.OfType<BoxCollider2D>())
            .Where(c => c.inPhysics && (layerMask & (1 << c.gameObject.layer)) != 0).ToList();

        /// <summary>The nearest collider that the ray crosses, triggers included.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance,
                                           int layerMask = ~(1 << ignoreRaycastLayer))
        {
            direction /= direction.magnitude;
            var nearest = new RaycastHit2D { distance = float.PositiveInfinity };
            foreach (var collider in Colliders(layerMask))
                if (collider.Raycast(origin, direction, distance, out var d, out var normal) && d < nearest.distance)
                    nearest = new RaycastHit2D { collider = collider, point = origin + direction * d, normal = normal, distance = d };
            return nearest.collider == null ? default : nearest;
        }

        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask) =>
            Colliders(layerMask).Where(c => c.Touches(point, radius)).ToArray<Collider2D>();

        /// <summary>Moves the bodies, then sends the trigger messages against the step before.</summary>
        internal static void Step(float seconds)
        {
            foreach (var body in Engine.objects.SelectMany(o => o.components.OfType<Rigidbody2D>()).ToList())
                body.Step(seconds);
            var colliders = Colliders(~0);
            var now = new HashSet<(BoxCollider2D, BoxCollider2D)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    BoxCollider2D a = colliders[i], b = colliders[j];
                    // Any two colliders on different objects, at least one a trigger, raise
                    // trigger messages here even with no Rigidbody2D on either; Unity needs a body
                    // for triggers and never pairs two static colliders.
                    if (a.gameObject != b.gameObject && (a.isTrigger || b.isTrigger) && a.Overlaps(b))
                        now.Add(a.id < b.id ? (a, b) : (b, a));
                }
            var entered = now.Except(touching).ToList();
            var exited = touching.Except(now).ToList();
            touching = now;
            foreach (var (a, b) in exited)
                Tell("OnTriggerExit2D", a, b);
            // Only Enter and Exit are sent; unlike Unity, there is no OnTriggerStay2D and no
            // OnCollision message.
            foreach (var (a, b) in entered)
                Tell("OnTriggerEnter2D", a, b);
        }

        static void Tell(string message, Collider2D a, Collider2D b)
        {
            Engine.Send(a.gameObject, message, b);
            Engine.Send(b.gameObject, message, a);
        }

        internal static void Reset() => touching.Clear();
    }
}
