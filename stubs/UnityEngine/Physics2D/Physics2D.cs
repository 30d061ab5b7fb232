// Stand-in for UnityEngine's Physics2D and RaycastHit2D (Unity engine is not served by any registry): the physics
// step runs on EngineLoop.BeforeUpdate. It moves the bodies, then finds overlapping pairs of enabled colliders on
// active objects where at least one has a Rigidbody2D; a new overlap sends OnTriggerEnter2D (either collider is a
// trigger) or OnCollisionEnter2D (contact point at the centre of the overlap) to both objects, an ended overlap
// of a trigger pair sends OnTriggerExit2D. Overlap is tested in x and y only.
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public struct RaycastHit2D
    {
        public Collider2D collider;
        public Vector2 point;
        public float distance;
    }

    public static class Physics2D
    {
        public static Vector2 gravity = new Vector2(0f, -9.81f);

        private static bool subscribed;
        private static HashSet<Pair> touching = new HashSet<Pair>();

        // An unordered pair of colliders; Trigger is what the pair was when it began.
        private struct Pair : System.IEquatable<Pair>
        {
            public Collider2D A;
            public Collider2D B;
            public bool Trigger;

            public bool Equals(Pair other)
            {
                return (ReferenceEquals(A, other.A) && ReferenceEquals(B, other.B))
                    || (ReferenceEquals(A, other.B) && ReferenceEquals(B, other.A));
            }

            public override int GetHashCode()
            {
                return RuntimeHelpers.GetHashCode(A) ^ RuntimeHelpers.GetHashCode(B);
            }
        }

        internal static void Subscribe()
        {
            if (!subscribed)
            {
                subscribed = true;
                EngineLoop.BeforeUpdate += Step;
            }
        }

        // A zero direction or zero distance is a point query: every collider whose box holds the origin.
        // Otherwise the hits along the ray, nearest first.
        public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction, float distance = Mathf.Infinity)
        {
            List<RaycastHit2D> hits = new List<RaycastHit2D>();
            bool point = (direction.x == 0f && direction.y == 0f) || distance == 0f;
            Vector2 dir = point ? Vector2.zero : direction / direction.magnitude;
            foreach (Collider2D collider in ActiveColliders())
            {
                Bounds b = collider.bounds;
                if (point)
                {
                    if (origin.x >= b.min.x && origin.x <= b.max.x && origin.y >= b.min.y && origin.y <= b.max.y)
                    {
                        hits.Add(new RaycastHit2D { collider = collider, point = origin, distance = 0f });
                    }
                    continue;
                }
                float enter = 0f;
                float exit = distance;
                if (Slab(origin.x, dir.x, b.min.x, b.max.x, ref enter, ref exit) && Slab(origin.y, dir.y, b.min.y, b.max.y, ref enter, ref exit))
                {
                    hits.Add(new RaycastHit2D { collider = collider, point = origin + dir * enter, distance = enter });
                }
            }
            hits.Sort((h1, h2) => h1.distance.CompareTo(h2.distance));
            return hits.ToArray();
        }

        // Narrows [enter, exit] to where the ray is between lo and hi on one axis; false when that leaves nothing.
        private static bool Slab(float o, float d, float lo, float hi, ref float enter, ref float exit)
        {
            if (d == 0f)
            {
                return o >= lo && o <= hi;
            }
            float t1 = (lo - o) / d;
            float t2 = (hi - o) / d;
            enter = Mathf.Max(enter, Mathf.Min(t1, t2));
            exit = Mathf.Min(exit, Mathf.Max(t1, t2));
            return enter <= exit;
        }

        private static List<Collider2D> ActiveColliders()
        {
            List<Collider2D> list = new List<Collider2D>();
            foreach (Collider2D collider in Object.FindObjectsOfType<Collider2D>())
            {
                if (collider.enabled)
                {
                    list.Add(collider);
                }
            }
            return list;
        }

        private static void Step()
        {
            float dt = Time.deltaTime;
            foreach (Rigidbody2D body in Object.FindObjectsOfType<Rigidbody2D>())
            {
                body.Step(dt);
            }

            List<Collider2D> colliders = ActiveColliders();
            Rigidbody2D[] bodies = new Rigidbody2D[colliders.Count];
            Bounds[] boxes = new Bounds[colliders.Count];
            for (int i = 0; i < colliders.Count; i++)
            {
                bodies[i] = colliders[i].attachedRigidbody;
                boxes[i] = colliders[i].bounds;
            }

            HashSet<Pair> now = new HashSet<Pair>();
            List<Pair> began = new List<Pair>();
            List<Bounds> beganOverlap = new List<Bounds>();
            for (int i = 0; i < colliders.Count; i++)
            {
                if (ReferenceEquals(bodies[i], null))
                {
                    continue;
                }
                for (int j = 0; j < colliders.Count; j++)
                {
                    // Each pair once: a body's collider meets a static one, or a later collider of another body.
                    if (!ReferenceEquals(bodies[j], null) && (j <= i || ReferenceEquals(bodies[i], bodies[j])))
                    {
                        continue;
                    }
                    Bounds a = boxes[i];
                    Bounds b = boxes[j];
                    if (a.min.x > b.max.x || b.min.x > a.max.x || a.min.y > b.max.y || b.min.y > a.max.y)
                    {
                        continue;
                    }
                    Pair pair = new Pair { A = colliders[i], B = colliders[j], Trigger = colliders[i].isTrigger || colliders[j].isTrigger };
                    Pair old;
                    if (touching.TryGetValue(pair, out old))
                    {
                        now.Add(old);
                        continue;
                    }
                    now.Add(pair);
                    began.Add(pair);
                    Bounds overlap = new Bounds();
                    overlap.SetMinMax(Vector3.Max(a.min, b.min), Vector3.Min(a.max, b.max));
                    beganOverlap.Add(overlap);
                }
            }

            List<Pair> ended = new List<Pair>();
            foreach (Pair pair in touching)
            {
                if (!now.Contains(pair))
                {
                    ended.Add(pair);
                }
            }
            touching = now;

            for (int i = 0; i < began.Count; i++)
            {
                Pair pair = began[i];
                Vector2 point = beganOverlap[i].center;
                if (pair.Trigger)
                {
                    Send(pair.A, "OnTriggerEnter2D", pair.B);
                    Send(pair.B, "OnTriggerEnter2D", pair.A);
                }
                else
                {
                    Send(pair.A, "OnCollisionEnter2D", MakeCollision(pair.B, point));
                    Send(pair.B, "OnCollisionEnter2D", MakeCollision(pair.A, point));
                }
            }
            foreach (Pair pair in ended)
            {
                if (pair.Trigger)
                {
                    Send(pair.A, "OnTriggerExit2D", pair.B);
                    Send(pair.B, "OnTriggerExit2D", pair.A);
                }
            }
        }

        private static Collision2D MakeCollision(Collider2D other, Vector2 point)
        {
            return new Collision2D { collider = other, contacts = new[] { new ContactPoint2D { point = point } } };
        }

        // Only to a receiver that still exists and is active (a message may have destroyed or hidden it).
        private static void Send(Collider2D receiver, string message, object argument)
        {
            if (receiver != null && receiver.gameObject.activeInHierarchy)
            {
                receiver.gameObject.SendMessage(message, argument, SendMessageOptions.DontRequireReceiver);
            }
        }
    }
}
