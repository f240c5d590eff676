// Stand-in for the Unity engine, written for this project: bodies that move by their velocity and
// colliders that report when they begin and stop overlapping. Solid colliders that begin to touch
// bounce off each other; there is no other response.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        /// <summary>
        /// The host's part: linear drag and mass.
        /// </summary>
        public float drag;
        public float mass = 1f;

        Vector2 force;
        bool sleeping;

        public Vector2 velocity { get; set; }

        // Degrees about the screen axis.
        public float rotation
        {
            get { return transform.rotation.zAngle; }
            set { transform.rotation = Quaternion.Euler(0f, 0f, value); }
        }

        public void AddForce(Vector2 added)
        {
            force += added;
        }

        public void Sleep()
        {
            sleeping = true;
        }

        public void WakeUp()
        {
            sleeping = false;
        }

        internal void Step(float dt)
        {
            Vector2 pushed = force;
            force = Vector2.zero;
            if (sleeping)
                return;
            velocity = (velocity + pushed / mass * dt) * (1f / (1f + drag * dt));
            transform.position += (Vector3)(velocity * dt);
        }

        // Turns back the part of the velocity that runs toward what it meets, with no loss of speed.
        internal void Bounce(Vector2 toward)
        {
            toward.Normalize();
            float along = velocity.x * toward.x + velocity.y * toward.y;
            if (!sleeping && along > 0f)
                velocity -= toward * (2f * along);
        }
    }

    /// <summary>
    /// A circle; the host sets its radius, which scales with the object, and whether it is a
    /// trigger.
    /// </summary>
    public class Collider2D : Behaviour
    {
        public float radius = 0.5f;
        public bool isTrigger;

        internal float worldRadius
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return radius * System.Math.Max(System.Math.Abs(s.x), System.Math.Abs(s.y));
            }
        }
    }

    public class Collision2D
    {
        public GameObject gameObject { get; internal set; }
    }

    static class Physics2D
    {
        internal static readonly HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        internal static void Step(float dt)
        {
            List<Collider2D> colliders = new List<Collider2D>();
            foreach (GameObject go in Engine.SceneObjects())
            {
                Rigidbody2D body = go.GetComponent<Rigidbody2D>();
                if (body)
                    body.Step(dt);
                foreach (Collider2D c in go.GetComponents<Collider2D>())
                    if (c.enabled)
                        colliders.Add(c);
            }
            HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i];
                    Collider2D b = colliders[j];
                    if (a.gameObject == b.gameObject)
                        continue;
                    Vector3 d = a.transform.position - b.transform.position;
                    float reach = a.worldRadius + b.worldRadius;
                    if (d.x * d.x + d.y * d.y < reach * reach)
                        now.Add((a, b));
                }
            foreach ((Collider2D a, Collider2D b) in now)
            {
                if (touching.Contains((a, b)) || touching.Contains((b, a)))
                    continue;
                touching.Add((a, b));
                if (a.isTrigger || b.isTrigger)
                {
                    Engine.SendToObject(a.gameObject, "OnTriggerEnter2D", b);
                    Engine.SendToObject(b.gameObject, "OnTriggerEnter2D", a);
                }
                else
                {
                    Bounce(a, b);
                    Bounce(b, a);
                    Engine.SendToObject(a.gameObject, "OnCollisionEnter2D", new Collision2D { gameObject = b.gameObject });
                    Engine.SendToObject(b.gameObject, "OnCollisionEnter2D", new Collision2D { gameObject = a.gameObject });
                }
            }
            // A pair that no longer overlaps ends; a trigger pair that both still hold says so.
            foreach ((Collider2D a, Collider2D b) in new List<(Collider2D, Collider2D)>(touching))
            {
                if (now.Contains((a, b)) || now.Contains((b, a)))
                    continue;
                touching.Remove((a, b));
                if ((a.isTrigger || b.isTrigger) && colliders.Contains(a) && colliders.Contains(b))
                {
                    Engine.SendToObject(a.gameObject, "OnTriggerExit2D", b);
                    Engine.SendToObject(b.gameObject, "OnTriggerExit2D", a);
                }
            }
        }

        static void Bounce(Collider2D self, Collider2D other)
        {
            Rigidbody2D body = self.GetComponent<Rigidbody2D>();
            if (body)
                body.Bounce(other.transform.position - self.transform.position);
        }
    }
}
