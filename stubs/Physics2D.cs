// Stand-in for Unity's engine (no registry serves it): plain 2D physics with bodies, box colliders, contact messages and circle queries.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode2D
    {
        Force,
        Impulse
    }

    /// <summary>A body of unit mass, pulled by gravity times gravityScale.</summary>
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1f;
        internal Vector2 force;

        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
        {
            if (mode == ForceMode2D.Impulse)
            {
                velocity += force;
            }
            else
            {
                this.force += force;
            }
        }
    }

    public class Collider2D : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        public Vector2 offset;
    }

    /// <summary>The offset turns with the object's rotation; the box itself stays upright.</summary>
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
    }

    public class Collision2D
    {
        public GameObject gameObject;
    }

    public static class Physics2D
    {
        public static Vector2 gravity = new Vector2(0, -9.81f);
        // Colliders within this gap touch, as Unity's contact offset lets them.
        private const float ContactOffset = 0.01f;
        private static HashSet<(Collider2D, Collider2D)> _contacts = new HashSet<(Collider2D, Collider2D)>();

        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask)
        {
            foreach (BoxCollider2D c in Colliders())
            {
                Vector2 center;
                Vector2 half;
                Bounds(c, out center, out half);
                float dx = Math.Max(Math.Abs(point.x - center.x) - half.x, 0);
                float dy = Math.Max(Math.Abs(point.y - center.y) - half.y, 0);
                if ((layerMask & 1 << c.gameObject.layer) != 0 && dx * dx + dy * dy <= radius * radius)
                {
                    return c;
                }
            }
            return null;
        }

        /// <summary>
        /// Moves each body, stops it on solid colliders that have no body, then sends
        /// OnCollisionEnter2D or OnTriggerEnter2D to both sides of each new contact that has a body.
        /// </summary>
        internal static void Simulate()
        {
            List<BoxCollider2D> colliders = Colliders();
            foreach (Rigidbody2D rb in PlayerLoop.Components<Rigidbody2D>())
            {
                rb.velocity += (gravity * rb.gravityScale + rb.force) * Time.deltaTime;
                rb.force = Vector2.zero;
                rb.transform.position += (Vector3)(rb.velocity * Time.deltaTime);
                BoxCollider2D own = rb.GetComponent<BoxCollider2D>();
                if (own == null || !own.enabled || own.isTrigger)
                {
                    continue;
                }
                foreach (BoxCollider2D solid in colliders)
                {
                    Vector2 away;
                    Vector2 depth = Depth(own, solid, out away);
                    // Bodies are pushed only out of colliders that have no body. Two minions
                    // therefore pass through each other here, where Unity would push them apart.
                    if (solid.isTrigger || solid.GetComponent<Rigidbody2D>() != null || depth.x <= 0 || depth.y <= 0)
                    {
                        continue;
                    }
                    // Out along the shallower axis, losing the speed that went into the solid.
                    Vector2 v = rb.velocity;
                    if (depth.x < depth.y)
                    {
                        float sign = Math.Sign(away.x);
                        rb.transform.position += new Vector3(sign * depth.x, 0, 0);
                        v.x = v.x * sign < 0 ? 0 : v.x;
                    }
                    else
                    {
                        float sign = Math.Sign(away.y);
                        rb.transform.position += new Vector3(0, sign * depth.y, 0);
                        v.y = v.y * sign < 0 ? 0 : v.y;
                    }
                    rb.velocity = v;
                }
            }
            HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    BoxCollider2D a = colliders[i];
                    BoxCollider2D b = colliders[j];
                    Vector2 away;
                    Vector2 depth = Depth(a, b, out away);
                    if ((a.GetComponent<Rigidbody2D>() == null && b.GetComponent<Rigidbody2D>() == null)
                        || depth.x <= -ContactOffset || depth.y <= -ContactOffset)
                    {
                        continue;
                    }
                    contacts.Add((a, b));
                    // Only the first frame of a contact sends a message. OnCollisionStay2D,
                    // OnCollisionExit2D and their trigger forms, which Unity sends, are never
                    // sent.
                    if (!_contacts.Contains((a, b)))
                    {
                        bool trigger = a.isTrigger || b.isTrigger;
                        Notify(a, trigger ? (object)b : new Collision2D { gameObject = b.gameObject });
                        Notify(b, trigger ? (object)a : new Collision2D { gameObject = a.gameObject });
                    }
                }
            }
            _contacts = contacts;
        }

        static void Notify(Collider2D c, object other)
        {
            string message = other is Collision2D ? "OnCollisionEnter2D" : "OnTriggerEnter2D";
            foreach (MonoBehaviour b in c.gameObject.components.OfType<MonoBehaviour>().ToList())
            {
                PlayerLoop.Send(b, message, other);
            }
        }

        static List<BoxCollider2D> Colliders()
        {
            return PlayerLoop.Components<BoxCollider2D>().Where(c => c.enabled).ToList();
        }

        static Vector2 Depth(BoxCollider2D a, BoxCollider2D b, out Vector2 away)
        {
            Vector2 ca;
            Vector2 ha;
            Vector2 cb;
            Vector2 hb;
            Bounds(a, out ca, out ha);
            Bounds(b, out cb, out hb);
            away = new Vector2(ca.x - cb.x, ca.y - cb.y);
            return new Vector2(ha.x + hb.x - Math.Abs(away.x), ha.y + hb.y - Math.Abs(away.y));
        }

        static void Bounds(BoxCollider2D c, out Vector2 center, out Vector2 half)
        {
            Vector3 scale = c.transform.localScale;
            center = c.transform.position + c.transform.rotation * new Vector3(c.offset.x * scale.x, c.offset.y * scale.y, 0);
            half = new Vector2(Math.Abs(c.size.x * scale.x) / 2, Math.Abs(c.size.y * scale.y) / 2);
        }
    }
}
