// Stand-in for Unity's 2D physics: rigidbodies move by their velocity each fixed step (no gravity);
// colliders are axis-aligned boxes or circles, all triggers; OnTriggerEnter2D / OnTriggerExit2D go to the
// scripts of both objects when an overlap starts / ends, when one of them has a Rigidbody2D.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public void AddForce(Vector2 force)
        {
            // Velocity changes at once, while Unity applies added force during the next physics
            // step.
            velocity += force * Time.fixedDeltaTime; // mass 1
        }
    }

    public abstract class Collider2D : Behaviour
    {
        /// <summary>
        /// Defaults to true and is never read, so every collider acts as a trigger; in Unity it
        /// defaults to false, and non-trigger colliders collide instead of sending trigger
        /// messages.
        /// </summary>
        public bool isTrigger = true;

        public Rigidbody2D attachedRigidbody { get { return GetComponentInParent<Rigidbody2D>(); } }

        internal Vector2 Center { get { return (Vector2)transform.position; } }
        internal Vector2 Scale { get { var s = transform.lossyScale; return new Vector2(Mathf.Abs(s.x), Mathf.Abs(s.y)); } }
        internal abstract Vector2 HalfSize { get; }
        internal virtual float Radius { get { return -1f; } }

        internal bool Overlaps(Collider2D other)
        {
            if (Radius >= 0 && other.Radius >= 0)
                return Vector2.Distance(Center, other.Center) <= Radius + other.Radius;
            if (Radius >= 0) return other.Touches(Center, Radius);
            if (other.Radius >= 0) return Touches(other.Center, other.Radius);
            var d = Center - other.Center;
            return Mathf.Abs(d.x) <= HalfSize.x + other.HalfSize.x && Mathf.Abs(d.y) <= HalfSize.y + other.HalfSize.y;
        }

        internal bool Touches(Vector2 point, float radius)
        {
            if (Radius >= 0) return Vector2.Distance(Center, point) <= Radius + radius;
            var c = Center;
            var h = HalfSize;
            var nearest = new Vector2(Mathf.Clamp(point.x, c.x - h.x, c.x + h.x), Mathf.Clamp(point.y, c.y - h.y, c.y + h.y));
            return Vector2.Distance(nearest, point) <= radius;
        }
    }

    public class BoxCollider2D : Collider2D
    {
        /// <summary>
        /// The box ignores rotation and offset, unlike Unity's, which turns with the transform; the
        /// 100 default also differs from Unity's default size of 1.
        /// </summary>
        public Vector2 size = new Vector2(100, 100);
        internal override Vector2 HalfSize { get { return new Vector2(size.x * Scale.x / 2, size.y * Scale.y / 2); } }
    }

    public class CircleCollider2D : Collider2D
    {
        /// <summary>
        /// Defaults to 50, unlike Unity's 0.5.
        /// </summary>
        public float radius = 50f;
        internal override Vector2 HalfSize { get { return new Vector2(Radius, Radius); } }
        internal override float Radius { get { return radius * Mathf.Max(Scale.x, Scale.y); } }
    }

    // kept as the box around its points
    public class PolygonCollider2D : Collider2D
    {
        public Vector2[] points = new Vector2[0];
        internal override Vector2 HalfSize
        {
            get
            {
                float w = 0, h = 0;
                foreach (var p in points) { w = Mathf.Max(w, Mathf.Abs(p.x)); h = Mathf.Max(h, Mathf.Abs(p.y)); }
                return new Vector2(w * Scale.x, h * Scale.y);
            }
        }
    }

    public static class Physics2D
    {
        static readonly HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        internal static void Clear() { touching.Clear(); }

        static List<Collider2D> Colliders()
        {
            return Engine.LiveObjects().SelectMany(go => go.components.OfType<Collider2D>()).Where(c => c.enabled && c.Alive).ToList();
        }

        internal static void Step()
        {
            foreach (var go in Engine.LiveObjects())
                foreach (var rb in go.components.OfType<Rigidbody2D>().ToList())
                    if (rb.Alive) go.transform.position += (Vector3)(rb.velocity * Time.fixedDeltaTime);

            var colliders = Colliders();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    var ra = a.attachedRigidbody;
                    var rb = b.attachedRigidbody;
                    if ((ra == null && rb == null) || (ra != null && ra == rb)) continue;
                    if (a.Overlaps(b)) now.Add((a, b));
                }
            foreach (var pair in now.Where(p => !touching.Contains(p)).ToList())
            {
                Message(pair.Item1, pair.Item2, "OnTriggerEnter2D");
                Message(pair.Item2, pair.Item1, "OnTriggerEnter2D");
            }
            foreach (var pair in touching.Where(p => !now.Contains(p)).ToList())
            {
                Message(pair.Item1, pair.Item2, "OnTriggerExit2D");
                Message(pair.Item2, pair.Item1, "OnTriggerExit2D");
            }
            touching.Clear();
            touching.UnionWith(now);
        }

        // sent to the collider's object and to its rigidbody's object, disabled scripts included (as in Unity)
        static void Message(Collider2D to, Collider2D other, string message)
        {
            if (!to.Alive || !other.Alive) return;
            var targets = new List<GameObject> { to.gameObject };
            var body = to.attachedRigidbody;
            if (body != null && body.gameObject != to.gameObject) targets.Add(body.gameObject);
            foreach (var go in targets)
                foreach (var mb in go.components.OfType<MonoBehaviour>().ToList())
                    if (mb.Alive) Engine.Send(mb, message, other);
        }

        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius)
        {
            return Colliders().Where(c => c.Touches(point, radius)).ToArray();
        }
    }
}
