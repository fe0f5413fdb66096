// Stand-in for Unity's 2D physics: unrotated boxes, gravity, push-out from static boxes,
// trigger and collision messages, and the circle and line queries the scripts make.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1;
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        internal virtual (Vector2 min, Vector2 max) Box() => (transform.position, transform.position);
        internal Rigidbody2D body
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                    if (t.GetComponent<Rigidbody2D>() is Rigidbody2D r && r) return r;
                return null;
            }
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        public Vector2 offset;
        internal override (Vector2 min, Vector2 max) Box()
        {
            // Rotation is ignored, so the box stays axis-aligned, unlike Unity's, which turns with
            // its transform.
            Vector3 s = transform.lossyScale, p = transform.position;
            float cx = p.x + offset.x * s.x, cy = p.y + offset.y * s.y;
            float hx = Math.Abs(size.x * s.x) / 2, hy = Math.Abs(size.y * s.y) / 2;
            return (new Vector2(cx - hx, cy - hy), new Vector2(cx + hx, cy + hy));
        }
    }

    public class Collision2D
    {
        public GameObject gameObject { get; internal set; }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
        public static implicit operator bool(RaycastHit2D hit) => hit.collider;
    }

    public static class Physics2D
    {
        const float Touch = 0.02f;
        static readonly List<(Collider2D, Collider2D)> triggers = new List<(Collider2D, Collider2D)>(), touching = new List<(Collider2D, Collider2D)>();

        internal static void Clear() { triggers.Clear(); touching.Clear(); }

        static Collider2D[] Colliders() => Engine.Live().SelectMany(g => g.GetComponents<Collider2D>()).Where(c => c.enabled).ToArray();

        static bool Overlap((Vector2 min, Vector2 max) a, (Vector2 min, Vector2 max) b, float slack) =>
            a.min.x < b.max.x + slack && b.min.x < a.max.x + slack && a.min.y < b.max.y + slack && b.min.y < a.max.y + slack;

        internal static void Step(float dt)
        {
            Collider2D[] all = Colliders();
            Collider2D[] statics = all.Where(c => !c.isTrigger && c.body == null).ToArray();
            foreach (Rigidbody2D rb in Engine.Live().Select(g => g.GetComponent<Rigidbody2D>()).Where(r => r != null).ToArray())
            {
                // Gravity is fixed at 9.81 downward here, whereas Unity reads Physics2D.gravity.
                rb.velocity = new Vector2(rb.velocity.x, rb.velocity.y - 9.81f * rb.gravityScale * dt);
                Transform t = rb.transform;
                t.position = t.position + (Vector3)(rb.velocity * dt);
                // Bodies are pushed out only of colliders with no Rigidbody2D, so two bodies pass
                // through each other, unlike Unity's dynamic bodies.
                foreach (Collider2D own in rb.gameObject.GetComponents<Collider2D>().Where(c => c.enabled && !c.isTrigger))
                    foreach (Collider2D wall in statics.Where(s => Engine.Meet(s.gameObject.layer, own.gameObject.layer)))
                    {
                        var a = own.Box(); var b = wall.Box();
                        if (!Overlap(a, b, 0)) continue;
                        float left = a.max.x - b.min.x, right = b.max.x - a.min.x, down = a.max.y - b.min.y, up = b.max.y - a.min.y;
                        float px = Math.Min(left, right), py = Math.Min(down, up);
                        Vector2 v = rb.velocity;
                        if (px < py)
                        {
                            t.position = t.position + new Vector3(left < right ? -left : right, 0, 0);
                            if (left < right ? v.x > 0 : v.x < 0) v.x = 0;
                        }
                        else
                        {
                            t.position = t.position + new Vector3(0, down < up ? -down : up, 0);
                            if (down < up ? v.y > 0 : v.y < 0) v.y = 0;
                        }
                        rb.velocity = v;
                    }
            }

            List<(Collider2D, Collider2D)> nowTriggers = new List<(Collider2D, Collider2D)>(), nowTouching = new List<(Collider2D, Collider2D)>();
            for (int i = 0; i < all.Length; i++)
                for (int j = i + 1; j < all.Length; j++)
                {
                    Collider2D a = all[i], b = all[j];
                    Rigidbody2D ra = a.body, rb = b.body;
                    if ((ra == null && rb == null) || ra == rb || !Engine.Meet(a.gameObject.layer, b.gameObject.layer)) continue;
                    bool trigger = a.isTrigger || b.isTrigger;
                    if (!Overlap(a.Box(), b.Box(), trigger ? 0 : Touch)) continue;
                    (trigger ? nowTriggers : nowTouching).Add((a, b));
                }
            foreach (var p in nowTriggers)
                Both(p, triggers.Contains(p) ? "OnTriggerStay2D" : "OnTriggerEnter2D", false);
            // Touching pairs get OnCollisionStay2D from their first step and never
            // OnCollisionEnter2D, which Unity sends first.
            foreach (var p in nowTouching) Both(p, "OnCollisionStay2D", true);
            foreach (var p in touching.Where(p => !nowTouching.Contains(p) && p.Item1 && p.Item2).ToArray()) Both(p, "OnCollisionExit2D", true);
            // Trigger pairs that stop overlapping get no OnTriggerExit2D here, unlike in Unity.
            triggers.Clear(); triggers.AddRange(nowTriggers);
            touching.Clear(); touching.AddRange(nowTouching);
        }

        static void Both((Collider2D a, Collider2D b) p, string message, bool collision)
        {
            Tell(p.a, p.b, message, collision);
            Tell(p.b, p.a, message, collision);
        }

        static void Tell(Collider2D self, Collider2D other, string message, bool collision)
        {
            if (!self || !other) return;
            object arg = collision ? new Collision2D { gameObject = other.gameObject } : (object)other;
            Engine.SendAll(self.gameObject, message, arg);
            Rigidbody2D body = self.body;
            if (body != null && body.gameObject != self.gameObject) Engine.SendAll(body.gameObject, message, arg);
        }

        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask)
        {
            foreach (Collider2D c in Colliders())
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
                var b = c.Box();
                float dx = Math.Max(Math.Max(b.min.x - point.x, 0), point.x - b.max.x);
                float dy = Math.Max(Math.Max(b.min.y - point.y, 0), point.y - b.max.y);
                if (dx * dx + dy * dy <= radius * radius) return c;
            }
            return null;
        }

        public static RaycastHit2D Linecast(Vector2 start, Vector2 end, int layerMask)
        {
            RaycastHit2D best = new RaycastHit2D();
            float bestT = float.MaxValue;
            Vector2 d = end - start;
            foreach (Collider2D c in Colliders())
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
                var b = c.Box();
                float t0 = 0, t1 = 1;
                if (!Slab(start.x, d.x, b.min.x, b.max.x, ref t0, ref t1) || !Slab(start.y, d.y, b.min.y, b.max.y, ref t0, ref t1)) continue;
                if (t0 < bestT) { bestT = t0; best = new RaycastHit2D { collider = c }; }
            }
            return best;
        }

        static bool Slab(float s, float d, float min, float max, ref float t0, ref float t1)
        {
            if (Math.Abs(d) < 1e-7f) return s >= min && s <= max;
            float a = (min - s) / d, b = (max - s) / d;
            if (a > b) (a, b) = (b, a);
            t0 = Math.Max(t0, a); t1 = Math.Min(t1, b);
            return t0 <= t1;
        }
    }
}
