/*
 * Stand-in for UnityEngine's Physics2D. Not the real library: a small box-only physics step.
 * Simulate (called by the engine loop after each FixedUpdate pass) moves the 2D and 3D bodies,
 * pushes dynamic bodies out of solid colliders, and sends OnTriggerEnter2D/Exit2D and
 * OnCollisionEnter2D/Stay2D/Exit2D. Raycast/RaycastAll test rays against the collider boxes.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public static class Physics2D
    {
        public const int IgnoreRaycastLayer = 1 << 2;
        public const int DefaultRaycastLayers = ~IgnoreRaycastLayer;
        public const int AllLayers = -1;

        // Colliders within this gap still count as touching (so a resting body keeps its Stay).
        private const float ContactSkin = 0.01f;

        private static Vector2 gravityValue = new Vector2(0f, -9.81f);

        public static Vector2 gravity
        {
            get { return gravityValue; }
            set { gravityValue = value; }
        }

        // Pairs that touched on the last step; the value says whether it was a trigger contact.
        private static readonly Dictionary<Pair, bool> pairs = new Dictionary<Pair, bool>(new PairComparer());

        /// Forgets every tracked contact (the engine's Reset calls this).
        internal static void Clear()
        {
            pairs.Clear();
        }

        internal static void Simulate(float dt)
        {
            foreach (Rigidbody2D rb in Engine.LiveComponents<Rigidbody2D>())
                if (rb.gameObject.activeInHierarchy)
                    rb.Step(dt);
            // Unlike Unity, where 3D physics runs apart from Physics2D, this step also moves every
            // 3D Rigidbody on an active object, before the 2D contacts are found.
            foreach (Rigidbody rb in Engine.LiveComponents<Rigidbody>())
                if (rb.gameObject.activeInHierarchy)
                    rb.Step(dt);
            Contacts();
        }

        private class Box
        {
            public Collider2D col;
            public Rigidbody2D body;
            public float cx, cy, ex, ey;
        }

        private class Contact
        {
            public Collider2D a, b;
            public bool trigger;
            public Vector2 normal;      // from b towards a
            public Vector2 point;
            public Vector2 velocityA, velocityB;
        }

        private static bool Usable(Collider2D c)
        {
            return c != null && c.enabled && c.gameObject.activeInHierarchy;
        }

        private static bool Dynamic(Rigidbody2D rb)
        {
            return rb != null && !rb.isKinematic;
        }

        private static List<Box> Boxes()
        {
            List<Box> boxes = new List<Box>();
            foreach (Collider2D c in Engine.LiveComponents<Collider2D>())
            {
                if (!Usable(c))
                    continue;
                Box box = new Box();
                box.col = c;
                box.body = c.attachedRigidbody;
                c.GetBox(out box.cx, out box.cy, out box.ex, out box.ey);
                boxes.Add(box);
            }
            return boxes;
        }

        private static void Contacts()
        {
            List<Box> boxes = Boxes();
            List<Contact> found = new List<Contact>();
            for (int i = 0; i < boxes.Count; i++)
            {
                for (int j = i + 1; j < boxes.Count; j++)
                {
                    Box a = boxes[i], b = boxes[j];
                    if (a.body == null && b.body == null)
                        continue;
                    if (ReferenceEquals(a.body, b.body))
                        continue;
                    bool trigger = a.col.isTrigger || b.col.isTrigger;
                    if (!trigger && !Dynamic(a.body) && !Dynamic(b.body))
                        continue;
                    // Overlap on each axis (negative = gap).
                    float dx = a.ex + b.ex - Math.Abs(a.cx - b.cx);
                    float dy = a.ey + b.ey - Math.Abs(a.cy - b.cy);
                    float skin = trigger ? 0f : ContactSkin;
                    if (dx <= -skin || dy <= -skin)
                        continue;

                    Contact c = new Contact();
                    c.a = a.col;
                    c.b = b.col;
                    c.trigger = trigger;
                    c.normal = dx < dy
                        ? new Vector2(a.cx >= b.cx ? 1f : -1f, 0f)
                        : new Vector2(0f, a.cy >= b.cy ? 1f : -1f);
                    c.point = new Vector2(
                        (Math.Max(a.cx - a.ex, b.cx - b.ex) + Math.Min(a.cx + a.ex, b.cx + b.ex)) * 0.5f,
                        (Math.Max(a.cy - a.ey, b.cy - b.ey) + Math.Min(a.cy + a.ey, b.cy + b.ey)) * 0.5f);
                    c.velocityA = a.body != null ? a.body.velocity : Vector2.zero;
                    c.velocityB = b.body != null ? b.body.velocity : Vector2.zero;
                    found.Add(c);

                    if (!trigger && dx > 0f && dy > 0f)
                    {
                        float depth = Math.Min(dx, dy);
                        bool dynA = Dynamic(a.body), dynB = Dynamic(b.body);
                        // Two dynamic bodies split the penetration half and half whatever their
                        // masses, and a dynamic body against a static or kinematic one takes all
                        // of it; Unity's solver weighs the push by mass.
                        float shareA = dynA ? (dynB ? 0.5f : 1f) : 0f;
                        Push(boxes, a.body, c.normal, depth * shareA);
                        Push(boxes, b.body, c.normal * -1f, depth * (1f - shareA));
                    }
                }
            }
            Dispatch(found);
        }

        /// Moves a dynamic body along n and removes its velocity component against n.
        private static void Push(List<Box> boxes, Rigidbody2D body, Vector2 n, float amount)
        {
            if (!Dynamic(body) || amount <= 0f)
                return;
            Transform t = body.transform;
            Vector3 p = t.position;
            t.position = new Vector3(p.x + n.x * amount, p.y + n.y * amount, p.z);
            foreach (Box box in boxes)
            {
                if (ReferenceEquals(box.body, body))
                {
                    box.cx += n.x * amount;
                    box.cy += n.y * amount;
                }
            }
            // Only the velocity into the surface is removed, with no friction or bounce taken from
            // any material, unlike Unity's solver.
            float into = Vector2.Dot(body.velocity, n);
            if (into < 0f)
                body.velocity = body.velocity - n * into;
        }

        private static void Dispatch(List<Contact> found)
        {
            HashSet<Pair> now = new HashSet<Pair>(new PairComparer());
            foreach (Contact c in found)
            {
                // A callback earlier in this step may have turned one of them off.
                if (!Usable(c.a) || !Usable(c.b))
                    continue;
                Pair key = new Pair(c.a, c.b);
                now.Add(key);
                bool wasTrigger;
                if (pairs.TryGetValue(key, out wasTrigger) && wasTrigger == c.trigger)
                {
                    if (!c.trigger)
                        SendCollision("OnCollisionStay2D", c);
                    continue;
                }
                if (pairs.ContainsKey(key))
                    SendExit(c.a, c.b, wasTrigger);
                pairs[key] = c.trigger;
                if (c.trigger)
                {
                    Send(c.a, "OnTriggerEnter2D", c.b);
                    Send(c.b, "OnTriggerEnter2D", c.a);
                }
                else
                    SendCollision("OnCollisionEnter2D", c);
            }

            List<Pair> gone = new List<Pair>();
            foreach (Pair key in pairs.Keys)
                if (!now.Contains(key))
                    gone.Add(key);
            foreach (Pair key in gone)
            {
                bool wasTrigger = pairs[key];
                pairs.Remove(key);
                // A destroyed collider gets nothing and is not passed to the other one.
                if (key.A != null && key.B != null)
                    SendExit(key.A, key.B, wasTrigger);
            }
        }

        private static void SendExit(Collider2D a, Collider2D b, bool trigger)
        {
            if (trigger)
            {
                Send(a, "OnTriggerExit2D", b);
                Send(b, "OnTriggerExit2D", a);
                return;
            }
            Contact c = new Contact();
            c.a = a;
            c.b = b;
            c.point = new Vector2(a.transform.position.x, a.transform.position.y);
            Vector3 d = a.transform.position - b.transform.position;
            c.normal = new Vector2(d.x, d.y).normalized;
            Rigidbody2D ra = a.attachedRigidbody, rb = b.attachedRigidbody;
            c.velocityA = ra != null ? ra.velocity : Vector2.zero;
            c.velocityB = rb != null ? rb.velocity : Vector2.zero;
            SendCollision("OnCollisionExit2D", c);
        }

        private static void SendCollision(string message, Contact c)
        {
            Send(c.a, message, Describe(c.b, c.a, c.normal, c.point, c.velocityB - c.velocityA));
            Send(c.b, message, Describe(c.a, c.b, c.normal * -1f, c.point, c.velocityA - c.velocityB));
        }

        /// The Collision2D that `self` receives about `other`.
        private static Collision2D Describe(Collider2D other, Collider2D self, Vector2 normal, Vector2 point, Vector2 relative)
        {
            Collision2D col = new Collision2D();
            col.collider = other;
            col.rigidbody = other.attachedRigidbody;
            col.transform = other.transform;
            col.gameObject = other.gameObject;
            ContactPoint2D cp = new ContactPoint2D();
            cp.point = point;
            cp.normal = normal;
            cp.collider = other;
            cp.otherCollider = self;
            col.contacts = new ContactPoint2D[] { cp };
            col.relativeVelocity = relative;
            return col;
        }

        private static void Send(Collider2D receiver, string message, object arg)
        {
            if (receiver != null)
                receiver.gameObject.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
        }

        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            List<RaycastHit2D> hits = Cast(origin, direction, distance, layerMask);
            return hits.Count > 0 ? hits[0] : new RaycastHit2D();
        }

        public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            return Cast(origin, direction, distance, layerMask).ToArray();
        }

        /// Every collider box on a layer in the mask that the ray meets, nearest first
        /// (triggers included; a ray starting inside a box hits it at distance 0).
        private static List<RaycastHit2D> Cast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            List<RaycastHit2D> hits = new List<RaycastHit2D>();
            float len = direction.magnitude;
            if (len == 0f)
                return hits;
            Vector2 dir = direction * (1f / len);
            foreach (Box box in Boxes())
            {
                if ((layerMask & (1 << box.col.gameObject.layer)) == 0)
                    continue;
                float tMin = 0f, tMax = distance;
                Vector2 normal = dir * -1f;
                if (!Slab(origin.x, dir.x, box.cx, box.ex, ref tMin, ref tMax, ref normal, true)
                    || !Slab(origin.y, dir.y, box.cy, box.ey, ref tMin, ref tMax, ref normal, false))
                    continue;
                RaycastHit2D hit = new RaycastHit2D();
                hit.collider = box.col;
                hit.distance = tMin;
                hit.point = origin + dir * tMin;
                hit.normal = normal;
                hit.fraction = float.IsInfinity(distance) ? 0f : (distance > 0f ? tMin / distance : 0f);
                hits.Add(hit);
            }
            hits.Sort((x, y) => x.distance.CompareTo(y.distance));
            return hits;
        }

        /// Clips [tMin, tMax] to one axis of the box; keeps the normal of the face entered last.
        private static bool Slab(float o, float d, float c, float e, ref float tMin, ref float tMax, ref Vector2 normal, bool xAxis)
        {
            float lo = c - e, hi = c + e;
            if (d == 0f)
                return o >= lo && o <= hi;
            float t1 = (lo - o) / d, t2 = (hi - o) / d;
            float side = -1f;
            if (t1 > t2)
            {
                float tmp = t1; t1 = t2; t2 = tmp;
                side = 1f;
            }
            if (t1 > tMin)
            {
                tMin = t1;
                normal = xAxis ? new Vector2(side, 0f) : new Vector2(0f, side);
            }
            if (t2 < tMax)
                tMax = t2;
            return tMin <= tMax;
        }

        /// Two colliders, ordered by instance id, compared by reference.
        private struct Pair
        {
            public readonly Collider2D A, B;

            public Pair(Collider2D a, Collider2D b)
            {
                if (a.GetInstanceID() <= b.GetInstanceID()) { A = a; B = b; }
                else { A = b; B = a; }
            }
        }

        private class PairComparer : IEqualityComparer<Pair>
        {
            public bool Equals(Pair x, Pair y)
            {
                return ReferenceEquals(x.A, y.A) && ReferenceEquals(x.B, y.B);
            }

            public int GetHashCode(Pair p)
            {
                return RuntimeHelpers.GetHashCode(p.A) * 31 + RuntimeHelpers.GetHashCode(p.B);
            }
        }
    }
}
