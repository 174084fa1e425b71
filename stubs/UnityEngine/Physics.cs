// Stands in for the Unity engine's physics: axis-aligned boxes, gravity, landing on solid boxes,
// trigger messages and the queries that src/ calls. No friction, drag, rotation or pushing apart.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode2D { Impulse }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1;

        public void AddForce(Vector2 force, ForceMode2D mode) => velocity = new Vector2(velocity.x + force.x, velocity.y + force.y);
    }

    public abstract class Collider2D : Behaviour
    {
        public bool isTrigger;
        public abstract Bounds bounds { get; }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        public Vector2 offset;

        public override Bounds bounds
        {
            get
            {
                if (!enabled)
                {
                    return new Bounds();
                }
                Vector3 p = transform.position, s = transform.lossyScale;
                return new Bounds
                {
                    center = new Vector3(p.x + offset.x * s.x, p.y + offset.y * s.y, p.z),
                    extents = new Vector3(Mathf.Abs(size.x * s.x) / 2, Mathf.Abs(size.y * s.y) / 2, 0)
                };
            }
        }
    }

    public class Collision2D { }

    public struct RaycastHit2D
    {
        public Collider2D collider;
    }

    public static class Physics2D
    {
        internal static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        static List<Collider2D> Colliders() => PlayerLoop.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<Collider2D>()).Where(c => c.enabled).ToList();

        static bool Overlap(Bounds a, Vector2 center, Vector2 extents) =>
            Mathf.Abs(a.center.x - center.x) < a.extents.x + extents.x && Mathf.Abs(a.center.y - center.y) < a.extents.y + extents.y;

        /// <summary>
        /// The nearest collider in the mask that the ray meets; one that holds the origin is skipped.
        /// </summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask = ~(1 << 2))
        {
            var hit = new RaycastHit2D();
            float length = System.MathF.Sqrt(direction.x * direction.x + direction.y * direction.y), nearest = distance;
            if (length == 0)
            {
                return hit;
            }
            foreach (var c in Colliders().Where(c => (layerMask & (1 << c.gameObject.layer)) != 0))
            {
                Bounds b = c.bounds;
                float near = 0, far = distance;
                // Skipping a collider that holds the origin differs from Unity, whose raycasts by
                // default do report such a collider, at distance 0.
                if (!Overlap(b, origin, new Vector2()) && Slab(origin.x, direction.x / length, b.center.x, b.extents.x, ref near, ref far)
                    && Slab(origin.y, direction.y / length, b.center.y, b.extents.y, ref near, ref far) && near <= nearest)
                {
                    nearest = near;
                    hit.collider = c;
                }
            }
            return hit;
        }

        static bool Slab(float origin, float direction, float center, float extent, ref float near, ref float far)
        {
            if (direction == 0)
            {
                return Mathf.Abs(origin - center) <= extent;
            }
            float t1 = (center - extent - origin) / direction, t2 = (center + extent - origin) / direction;
            near = System.Math.Max(near, System.Math.Min(t1, t2));
            far = System.Math.Min(far, System.Math.Max(t1, t2));
            return near <= far;
        }

        /// <summary>
        /// The angle is ignored, so the box is never turned, unlike in Unity.
        /// </summary>
        public static Collider2D[] OverlapBoxAll(Vector2 point, Vector2 size, float angle, int layerMask = ~(1 << 2)) =>
            Colliders().Where(c => (layerMask & (1 << c.gameObject.layer)) != 0 && Overlap(c.bounds, point, size * 0.5f)).ToArray();

        /// <summary>
        /// Moves the bodies, lands them on solid boxes, then sends the trigger messages.
        /// </summary>
        internal static void Step()
        {
            foreach (var rb in PlayerLoop.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<Rigidbody2D>()).ToList())
            {
                rb.velocity.y -= 9.81f * rb.gravityScale * Time.deltaTime;
                var own = rb.gameObject.GetComponents<Collider2D>().FirstOrDefault(c => c.enabled && !c.isTrigger);
                float bottom = own ? own.bounds.center.y - own.bounds.extents.y : 0;
                Vector3 p = rb.transform.position;
                rb.transform.position = new Vector3(p.x + rb.velocity.x * Time.deltaTime, p.y + rb.velocity.y * Time.deltaTime, p.z);
                if (!own || rb.velocity.y > 0)
                {
                    continue;
                }
                foreach (var c in Colliders().Where(c => !c.isTrigger && c.gameObject != rb.gameObject))
                {
                    Bounds b = own.bounds, g = c.bounds;
                    float top = g.center.y + g.extents.y, below = top - (b.center.y - b.extents.y);
                    if (bottom >= top - 0.01f && below > 0 && Mathf.Abs(b.center.x - g.center.x) < b.extents.x + g.extents.x)
                    {
                        p = rb.transform.position;
                        rb.transform.position = new Vector3(p.x, p.y + below, p.z);
                        rb.velocity.y = 0;
                    }
                }
            }

            var colliders = Colliders();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    // Unlike in Unity, neither collider needs a Rigidbody2D for the pair to send
                    // trigger messages.
                    if ((a.isTrigger || b.isTrigger) && Overlap(a.bounds, b.bounds.center, b.bounds.extents))
                    {
                        now.Add((a, b));
                    }
                }
            }
            var entered = now.Except(touching).ToList();
            var left = touching.Except(now).ToList();
            touching = now;
            entered.ForEach(p => Send(p, "OnTriggerEnter2D"));
            left.ForEach(p => Send(p, "OnTriggerExit2D"));
        }

        static void Send((Collider2D a, Collider2D b) pair, string message)
        {
            PlayerLoop.Message(pair.a.gameObject, message, pair.b);
            PlayerLoop.Message(pair.b.gameObject, message, pair.a);
        }
    }
}
