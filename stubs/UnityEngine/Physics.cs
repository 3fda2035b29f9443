// Stands in for the Unity engine's 2D physics, plainly: axis-aligned box colliders, gravity, landing on
// top of static colliders, contact messages on the first overlapping step, and point and circle queries.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Step moves non-kinematic bodies under gravity, lifts them onto the tops of static colliders
    /// they fall into, and sends enter messages only for overlapping pairs that were not in
    /// contacts after the last step.
    /// </summary>
    public sealed class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public bool isKinematic;
        public float gravityScale = 1f;
    }

    // A box of the size the scene sets, centred on its object plus the offset.
    public sealed class Collider2D : Behaviour
    {
        public Vector2 size = new Vector2(1f, 1f);
        public Vector2 offset;
        public bool isTrigger;

        public Rigidbody2D attachedRigidbody { get { return GetComponent<Rigidbody2D>(); } }

        internal Bounds box
        {
            get { return new Bounds(transform.position + (Vector3)offset, size); }
        }
    }

    public sealed class Collision2D
    {
        // The other object's collider.
        public Collider2D collider { get; internal set; }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
    }

    public static class Physics2D
    {
        const float Touch = 1e-4f;
        public static Vector2 gravity = new Vector2(0f, -9.81f);
        internal static readonly HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();

        static IEnumerable<Collider2D> Colliders(int layerMask)
        {
            return Engine.objects.Where(o => o.activeInHierarchy && (layerMask & (1 << o.layer)) != 0)
                .SelectMany(o => o.components).OfType<Collider2D>().Where(c => c.enabled);
        }

        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask)
        {
            return Colliders(layerMask).FirstOrDefault(c =>
            {
                Bounds b = c.box;
                float dx = Math.Max(b.min.x - point.x, Math.Max(0f, point.x - b.max.x));
                float dy = Math.Max(b.min.y - point.y, Math.Max(0f, point.y - b.max.y));
                return dx * dx + dy * dy <= radius * radius;
            });
        }

        // Only the zero direction that the scripts use: the collider under the point, the one nearest the
        // camera first.
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
        {
            Collider2D hit = Colliders(~0).Where(c => Overlap(c.box, new Bounds(origin, new Vector3()), 0f))
                .OrderBy(c => c.transform.position.z).FirstOrDefault();
            return new RaycastHit2D { collider = hit };
        }

        static bool Overlap(Bounds a, Bounds b, float slack)
        {
            return a.min.x <= b.max.x + slack && b.min.x <= a.max.x + slack
                && a.min.y <= b.max.y + slack && b.min.y <= a.max.y + slack;
        }

        internal static void Step(float dt)
        {
            List<Collider2D> all = Colliders(~0).ToList();
            List<Collider2D> solid = all.Where(c => !c.isTrigger && c.attachedRigidbody == null).ToList();
            foreach (Rigidbody2D body in Engine.objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<Rigidbody2D>())
                .Where(b => b != null && !b.isKinematic).ToList())
            {
                body.velocity += gravity * (body.gravityScale * dt);
                Collider2D own = body.GetComponent<Collider2D>();
                float bottom = own != null ? own.box.min.y : 0f;
                body.transform.position += (Vector3)(body.velocity * dt);
                // Bodies are stopped only when they fall onto static colliders, while in Unity
                // they are also blocked sideways, from below and by other bodies.
                if (own == null || own.isTrigger || body.velocity.y > 0f)
                    continue;
                // Landing: the body's bottom went down through the top of a static collider below it.
                foreach (Collider2D ground in solid)
                {
                    Bounds g = ground.box, b = own.box;
                    if (bottom >= g.max.y - Touch && b.min.y < g.max.y && b.min.x < g.max.x && g.min.x < b.max.x)
                    {
                        body.transform.position += Vector3.up * (g.max.y - b.min.y);
                        body.velocity = new Vector2(body.velocity.x, 0f);
                    }
                }
            }

            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                {
                    Collider2D a = all[i], b = all[j];
                    if ((a.attachedRigidbody == null && b.attachedRigidbody == null) || a.gameObject == b.gameObject
                        || !a.gameObject.activeInHierarchy || !b.gameObject.activeInHierarchy || !Overlap(a.box, b.box, Touch))
                        continue;
                    now.Add((a, b));
                    if (contacts.Contains((a, b)))
                        continue;
                    if (a.isTrigger || b.isTrigger)
                    {
                        Engine.SendMessage(a.gameObject, "OnTriggerEnter2D", b);
                        Engine.SendMessage(b.gameObject, "OnTriggerEnter2D", a);
                    }
                    else
                    {
                        Engine.SendMessage(a.gameObject, "OnCollisionEnter2D", new Collision2D { collider = b });
                        Engine.SendMessage(b.gameObject, "OnCollisionEnter2D", new Collision2D { collider = a });
                    }
                }
            contacts.Clear();
            contacts.UnionWith(now);
        }
    }
}
