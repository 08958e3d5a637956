// Plain stand-in for the Unity engine (not Unity itself): simple 2D physics. Bodies move by their
// velocity and gravity; colliders overlap as upright boxes; a body that meets a collider bounces
// back on the axis it came in by, and both objects get OnCollisionEnter2D.
using System;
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
        public Rigidbody2D attachedRigidbody => GetComponentInParent<Rigidbody2D>();
        internal virtual Vector2 HalfSize => new Vector2(0, 0);

        internal bool Overlaps(Vector2 center, Vector2 half, bool onX)
        {
            Vector2 mine = transform.position;
            return onX ? Math.Abs(mine.x - center.x) < HalfSize.x + half.x : Math.Abs(mine.y - center.y) < HalfSize.y + half.y;
        }

        internal bool Overlaps(Vector2 center, Vector2 half) => Overlaps(center, half, true) && Overlaps(center, half, false);
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        internal override Vector2 HalfSize => size * 0.5f;
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        /// <summary>
        /// This stub tests a circle as the square that bounds it, unlike Unity, which tests the
        /// round shape.
        /// </summary>
        internal override Vector2 HalfSize => new Vector2(radius, radius);
    }

    public class HingeJoint2D : Component
    {
        /// <summary>
        /// Nothing in this stub reads breakForce, so no joint ever breaks, unlike Unity's
        /// HingeJoint2D.
        /// </summary>
        public float breakForce = float.PositiveInfinity;
    }

    public class Collision2D
    {
        public GameObject gameObject { get; internal set; }
    }

    public static class Physics2D
    {
        public static Vector2 gravity = new Vector2(0, -9.81f);

        static Collider2D[] Colliders() => Engine.Find<Collider2D>().Where(c => c.enabled).ToArray();

        /// <summary>
        /// This stub ignores the angle argument, while Unity rotates the box by it.
        /// </summary>
        public static int OverlapBoxNonAlloc(Vector2 point, Vector2 size, float angle, Collider2D[] results)
        {
            int count = 0;
            foreach (Collider2D collider in Colliders())
            {
                if (count < results.Length && collider.Overlaps(point, size * 0.5f))
                {
                    results[count++] = collider;
                }
            }
            return count;
        }

        internal static void Step(float dt)
        {
            Collider2D[] colliders = Colliders();
            foreach (Rigidbody2D body in Engine.Find<Rigidbody2D>().ToList())
            {
                body.velocity = new Vector2(body.velocity.x + gravity.x * body.gravityScale * dt, body.velocity.y + gravity.y * body.gravityScale * dt);
                Vector2 from = body.transform.position;
                Vector2 to = new Vector2(from.x + body.velocity.x * dt, from.y + body.velocity.y * dt);
                Collider2D own = body.GetComponent<Collider2D>();
                Collider2D hit = own == null ? null : colliders.FirstOrDefault(c => c.attachedRigidbody != body && c != null
                    && c.Overlaps(to, own.HalfSize) && !c.Overlaps(from, own.HalfSize));
                if (hit == null)
                {
                    body.transform.position = new Vector3(to.x, to.y, body.transform.position.z);
                    continue;
                }
                // Reflects the velocity on each axis along which the two did not overlap before.
                Vector2 v = body.velocity;
                body.velocity = new Vector2(hit.Overlaps(from, own.HalfSize, true) ? v.x : -v.x, hit.Overlaps(from, own.HalfSize, false) ? v.y : -v.y);
                SendCollision(body.gameObject, hit.gameObject);
                SendCollision(hit.gameObject, body.gameObject);
            }
        }

        static void SendCollision(GameObject target, GameObject other)
        {
            foreach (MonoBehaviour script in target.mComponents.OfType<MonoBehaviour>().ToList())
            {
                Engine.Send(script, "OnCollisionEnter2D", new Collision2D { gameObject = other });
            }
        }
    }
}
