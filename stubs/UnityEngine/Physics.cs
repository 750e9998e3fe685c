// Stand-in for Unity's 2D physics: bodies that move by their velocity, circle colliders that report
// when they begin and stop touching, and the overlap and ray queries.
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

    public class Rigidbody2D : Component
    {
        Vector2? target;
        public float mass = 1;
        public Vector2 velocity;

        public Vector2 position
        {
            get => transform.position;
            set => transform.position = value;
        }

        public void MovePosition(Vector2 position) => target = position;

        public void AddForce(Vector2 force, ForceMode2D mode) => velocity += force / mass * (mode == ForceMode2D.Impulse ? 1 : Time.deltaTime);

        internal void Move()
        {
            position = target ?? position + velocity * Time.deltaTime;
            target = null;
        }
    }

    /// <summary>
    /// Every collider here is a circle of this radius; in Unity, Collider2D is the base of several
    /// shapes and radius belongs to CircleCollider2D.
    /// </summary>
    public class Collider2D : Behaviour
    {
        public float radius = 0.5f;
        public bool isTrigger;

        internal Vector2 centre => transform.position;

        internal bool Meets(Vector2 point, float reach) => Vector2.Distance(point, centre) < radius + reach;
    }

    public class Collision2D
    {
        public Collider2D collider;
        public GameObject gameObject => collider.gameObject;
        public Transform transform => collider.transform;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
    }

    public struct LayerMask
    {
        static readonly List<string> layers = new List<string> { "Default" };
        public int value;

        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };

        // A name not seen before is given the next free layer.
        public static int NameToLayer(string name)
        {
            // Unity returns -1 for a name that is not a defined layer; this stub never does.
            if (!layers.Contains(name))
            {
                layers.Add(name);
            }
            return layers.IndexOf(name);
        }

        public static int GetMask(params string[] names) => names.Aggregate(0, (mask, name) => mask | 1 << NameToLayer(name));
    }

    public static class Physics2D
    {
        internal static readonly HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        // The components of that kind on active objects of those layers.
        static IEnumerable<T> Live<T>(int layerMask = -1)
        {
            return GameObject.all.Where(g => g.activeSelf && (layerMask & 1 << g.layer) != 0).SelectMany(g => g.components.OfType<T>());
        }

        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask)
        {
            return Live<Collider2D>(layerMask).FirstOrDefault(c => c.Meets(point, radius));
        }

        // The nearest collider that the segment from origin meets; one around origin is met at once.
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            RaycastHit2D hit = new RaycastHit2D();
            float nearest = distance;
            Vector2 d = direction.normalized;
            foreach (Collider2D c in Live<Collider2D>(layerMask))
            {
                Vector2 m = origin - c.centre;
                float along = m.x * d.x + m.y * d.y;
                float outside = m.x * m.x + m.y * m.y - c.radius * c.radius;
                float gap = along * along - outside;
                float t = outside <= 0 ? 0 : along > 0 || gap < 0 ? float.MaxValue : -along - (float)Math.Sqrt(gap);
                if (t <= nearest)
                {
                    nearest = t;
                    hit.collider = c;
                }
            }
            return hit;
        }

        // One fixed step: bodies move, then each pair of colliders that begins to touch is told.
        internal static void Step()
        {
            foreach (Rigidbody2D body in Live<Rigidbody2D>().ToList())
            {
                body.Move();
            }
            Collider2D[] colliders = Live<Collider2D>().ToArray();
            // Colliders are paired here with no Rigidbody2D needed and are never pushed apart,
            // whereas Unity reports contacts only when one of the two has a Rigidbody2D and
            // separates solid ones.
            foreach (Collider2D a in colliders)
            {
                foreach (Collider2D b in colliders.Where(b => a.id < b.id && a.gameObject != b.gameObject))
                {
                    bool meets = a.Meets(b.centre, b.radius);
                    if (meets && touching.Add((a, b)))
                    {
                        Tell(a, b, true);
                        Tell(b, a, true);
                    }
                    else if (!meets && touching.Remove((a, b)))
                    {
                        Tell(a, b, false);
                        Tell(b, a, false);
                    }
                }
            }
        }

        // Ends every contact of an object that goes inactive or is destroyed.
        internal static void Leave(GameObject gone)
        {
            foreach ((Collider2D a, Collider2D b) in touching.Where(p => p.Item1.gameObject == gone || p.Item2.gameObject == gone).ToList())
            {
                touching.Remove((a, b));
                Tell(a, b, false);
                Tell(b, a, false);
            }
        }

        static void Tell(Collider2D to, Collider2D other, bool enter)
        {
            bool trigger = to.isTrigger || other.isTrigger;
            // This stub never sends OnCollisionExit2D or the Stay messages, which Unity sends.
            if (!to.gameObject.activeSelf || to.gameObject.destroyed || !enter && !trigger)
            {
                return;
            }
            foreach (Component c in to.gameObject.components.ToList())
            {
                if (trigger)
                {
                    c.Send(enter ? "OnTriggerEnter2D" : "OnTriggerExit2D", other);
                }
                else
                {
                    c.Send("OnCollisionEnter2D", new Collision2D { collider = other });
                }
            }
        }
    }
}
