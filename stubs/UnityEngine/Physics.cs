// Stand-in for the engine's physics (UnityEngine): 2D colliders (box, circle, polygon) that answer
// whether they hold a point, 3D trigger colliders (box, sphere) whose overlaps send OnTriggerEnter,
// OnTriggerStay and OnTriggerExit, a Rigidbody2D moved by forces and gravity that solid colliders
// stop, and Physics2D.RaycastAll. Shapes meet by their bounding boxes.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct Bounds
    {
        public Vector3 min, max;
        public Bounds(Vector3 center, Vector3 size) { min = center - size / 2; max = center + size / 2; }
        public Vector3 center => (min + max) / 2;
        public Vector3 size => max - min;
        public Vector3 extents => size / 2;
        public bool Contains(Vector3 p) => p.x >= min.x && p.x <= max.x && p.y >= min.y && p.y <= max.y && p.z >= min.z && p.z <= max.z;
        public bool Intersects(Bounds b) =>
            min.x <= b.max.x && max.x >= b.min.x && min.y <= b.max.y && max.y >= b.min.y && min.z <= b.max.z && max.z >= b.min.z;
        internal bool Intersects2D(Bounds b) => min.x < b.max.x && max.x > b.min.x && min.y < b.max.y && max.y > b.min.y;

        internal static Bounds Around(Transform t, IEnumerable<Vector3> localPoints)
        {
            var world = localPoints.Select(t.TransformPoint).ToList();
            return new Bounds
            {
                min = new Vector3(world.Min(p => p.x), world.Min(p => p.y), world.Min(p => p.z)),
                max = new Vector3(world.Max(p => p.x), world.Max(p => p.y), world.Max(p => p.z)),
            };
        }
    }

    public abstract class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;

        /// <summary>Whether the world point lies in the shape.</summary>
        public bool OverlapPoint(Vector2 point)
        {
            Vector3 local = transform.InverseTransformPoint(new Vector3(point.x, point.y, transform.position.z));
            return Contains(new Vector2(local.x, local.y) - offset);
        }

        internal abstract bool Contains(Vector2 local);
        internal abstract IEnumerable<Vector2> Outline();
        public Bounds bounds => Bounds.Around(transform, Outline().Select(p => (Vector3)(p + offset)));
        public Rigidbody2D attachedRigidbody => GetComponentInParent<Rigidbody2D>();
    }

    public sealed class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;
        internal override bool Contains(Vector2 p) => Mathf.Abs(p.x) <= size.x / 2 && Mathf.Abs(p.y) <= size.y / 2;
        internal override IEnumerable<Vector2> Outline()
        {
            Vector2 h = size / 2;
            return new[] { new Vector2(-h.x, -h.y), new Vector2(h.x, h.y) };
        }
    }

    public sealed class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        internal override bool Contains(Vector2 p) => p.magnitude <= radius;
        internal override IEnumerable<Vector2> Outline() => new[] { new Vector2(-radius, -radius), new Vector2(radius, radius) };
    }

    public sealed class PolygonCollider2D : Collider2D
    {
        public Vector2[] points = { new Vector2(-0.5f, -0.5f), new Vector2(0.5f, -0.5f), new Vector2(0.5f, 0.5f), new Vector2(-0.5f, 0.5f) };

        /// <summary>
        /// The index is ignored here and the path replaces every point, while Unity's SetPath sets
        /// only the path at that index of a collider that may hold several paths.
        /// </summary>
        public void SetPath(int index, Vector2[] path) => points = path;

        internal override bool Contains(Vector2 p)
        {
            bool inside = false;
            for (int i = 0, j = points.Length - 1; i < points.Length; j = i++)
                if ((points[i].y > p.y) != (points[j].y > p.y) &&
                    p.x < (points[j].x - points[i].x) * (p.y - points[i].y) / (points[j].y - points[i].y) + points[i].x)
                    inside = !inside;
            return inside;
        }

        internal override IEnumerable<Vector2> Outline() => points;
    }

    public abstract class Collider : Component
    {
        private bool enabledValue = true;
        public bool enabled { get => enabledValue; set => enabledValue = value; }
        public bool isTrigger;
        public abstract Bounds bounds { get; }
    }

    public sealed class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
        public override Bounds bounds => Bounds.Around(transform, new[] { center - size / 2, center + size / 2 });
    }

    public sealed class SphereCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;
        public override Bounds bounds => Bounds.Around(transform, new[] { center - Vector3.one * radius, center + Vector3.one * radius });
    }

    public enum RigidbodyType2D { Dynamic, Kinematic, Static }

    public sealed class Rigidbody2D : Component
    {
        private Vector2 force;
        public RigidbodyType2D bodyType = RigidbodyType2D.Dynamic;
        public Vector2 velocity;
        public float mass = 1f;
        public float gravityScale = 1f;
        public float drag;
        public bool simulated = true;
        public Vector2 position { get => transform.position; set => transform.position = new Vector3(value.x, value.y, transform.position.z); }

        /// <summary>A force acts over the next physics step.</summary>
        public void AddForce(Vector2 f) => force += f;

        internal void Step(float dt)
        {
            if (!simulated || bodyType == RigidbodyType2D.Static) { force = Vector2.zero; return; }
            if (bodyType == RigidbodyType2D.Dynamic)
            {
                velocity += (force / mass + Physics2D.gravity * gravityScale) * dt;
                velocity *= 1f / (1f + dt * drag);
            }
            force = Vector2.zero;
            var own = GetComponentsInChildren<Collider2D>().Where(c => !c.isTrigger && c.enabled).ToList();
            MoveAxis(new Vector3(velocity.x * dt, 0, 0), own, () => velocity.x = 0);
            MoveAxis(new Vector3(0, velocity.y * dt, 0), own, () => velocity.y = 0);
        }

        // A dynamic body does not move into a solid collider of another body.
        private void MoveAxis(Vector3 step, List<Collider2D> own, Action stop)
        {
            if (step == Vector3.zero) return;
            transform.position += step;
            if (bodyType != RigidbodyType2D.Dynamic || own.Count == 0) return;
            var solids = Object.FindObjectsOfType<Collider2D>().Where(c => !c.isTrigger && !own.Contains(c) && c.attachedRigidbody != this);
            if (solids.Any(s => own.Any(o => o.bounds.Intersects2D(s.bounds))))
            {
                transform.position -= step;
                stop();
            }
        }
    }

    public struct Ray2D
    {
        public Vector2 origin, direction;
        public Ray2D(Vector2 origin, Vector2 direction) { this.origin = origin; this.direction = direction.normalized; }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public Vector2 point;
        public float distance;
        public Transform transform => collider?.transform;
        public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
    }

    public static class Physics2D
    {
        public static Vector2 gravity = new Vector2(0, -9.81f);
        private const float RayStep = 0.005f;
        private static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        /// <summary>Every enabled collider along the ray, nearest first, found in steps of 0.005 units.</summary>
        public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction, float distance = 100f)
        {
            direction = direction.normalized;
            var hits = new List<RaycastHit2D>();
            foreach (Collider2D c in Object.FindObjectsOfType<Collider2D>())
                for (float d = 0; d <= distance; d += RayStep)
                {
                    Vector2 p = origin + direction * d;
                    if (!c.OverlapPoint(p)) continue;
                    hits.Add(new RaycastHit2D { collider = c, point = p, distance = d });
                    break;
                }
            return hits.OrderBy(h => h.distance).ToArray();
        }

        internal static void Step(float dt)
        {
            foreach (Rigidbody2D body in Host.AllGameObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<Rigidbody2D>()).ToList())
                body.Step(dt);

            var colliders = Host.AllGameObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<Collider>()).Where(c => c.enabled).ToList();
            var now = new HashSet<(Collider, Collider)>();
            // This stub counts any overlapping pair that has a trigger, with or without a
            // rigidbody, while Unity sends trigger messages only when one of the two colliders has
            // a Rigidbody attached.
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                    if ((colliders[i].isTrigger || colliders[j].isTrigger) && colliders[i].gameObject != colliders[j].gameObject
                        && colliders[i].bounds.Intersects(colliders[j].bounds))
                        now.Add((colliders[i], colliders[j]));
            foreach (var pair in now) Trigger(pair, touching.Contains(pair) ? "OnTriggerStay" : "OnTriggerEnter");
            foreach (var pair in touching.Where(p => !now.Contains(p)).ToList()) Trigger(pair, "OnTriggerExit");
            touching.Clear();
            touching.UnionWith(now);
        }

        private static void Trigger((Collider a, Collider b) pair, string message)
        {
            // Only active, enabled behaviours get the message in this stub, while Unity also sends
            // trigger messages to disabled MonoBehaviours.
            foreach (var (self, other) in new[] { (pair.a, pair.b), (pair.b, pair.a) })
                if (!self.destroyed && self.gameObject.activeInHierarchy)
                    foreach (MonoBehaviour mb in self.GetComponents<MonoBehaviour>().Where(m => m.isActiveAndEnabled))
                        Host.Send(mb, message, other);
        }
    }
}
