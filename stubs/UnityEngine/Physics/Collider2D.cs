/*
 * Stand-in for UnityEngine's 2D colliders and contact data: Collider2D, BoxCollider2D,
 * CircleCollider2D, Collision2D, ContactPoint2D, RaycastHit2D. Not the real library.
 * Every shape is an axis-aligned box (rotation is ignored): a box is size * |lossyScale|,
 * a circle is a square of side 2 * radius * the larger |lossyScale| axis.
 */
using System;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;

        /// Older name of offset.
        public Vector2 center
        {
            get { return offset; }
            set { offset = value; }
        }

        /// The Rigidbody2D on this object or the nearest parent that has one.
        public Rigidbody2D attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    Rigidbody2D rb = t.GetComponent<Rigidbody2D>();
                    if (rb != null)
                        return rb;
                }
                return null;
            }
        }

        public Bounds bounds
        {
            get
            {
                float cx, cy, ex, ey;
                GetBox(out cx, out cy, out ex, out ey);
                return new Bounds(new Vector3(cx, cy, transform.position.z), new Vector3(ex * 2f, ey * 2f, 0f));
            }
        }

        /// True when this enabled collider on an active object covers the world point.
        public bool OverlapPoint(Vector2 point)
        {
            if (!enabled || !gameObject.activeInHierarchy)
                return false;
            float cx, cy, ex, ey;
            GetBox(out cx, out cy, out ex, out ey);
            return Math.Abs(point.x - cx) <= ex && Math.Abs(point.y - cy) <= ey;
        }

        /// Unscaled size of the shape.
        internal virtual Vector2 LocalSize(float sx, float sy)
        {
            return new Vector2(sx, sy);
        }

        /// World box: center and half extents.
        internal void GetBox(out float cx, out float cy, out float ex, out float ey)
        {
            Transform t = transform;
            Vector3 p = t.position;
            Vector3 s = t.lossyScale;
            cx = p.x + offset.x * s.x;
            cy = p.y + offset.y * s.y;
            Vector2 size = LocalSize(Math.Abs(s.x), Math.Abs(s.y));
            ex = size.x * 0.5f;
            ey = size.y * 0.5f;
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1f, 1f);

        internal override Vector2 LocalSize(float sx, float sy)
        {
            return new Vector2(size.x * sx, size.y * sy);
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        internal override Vector2 LocalSize(float sx, float sy)
        {
            float d = 2f * radius * Math.Max(sx, sy);
            return new Vector2(d, d);
        }
    }

    public struct ContactPoint2D
    {
        public Vector2 point;
        /// Points away from the other collider, towards the object that receives the Collision2D.
        public Vector2 normal;
        public Collider2D collider;
        public Collider2D otherCollider;
    }

    /// What a receiver of OnCollisionEnter2D/Stay2D/Exit2D learns about the OTHER collider.
    public class Collision2D
    {
        public Collider2D collider { get; internal set; }
        public Rigidbody2D rigidbody { get; internal set; }
        public Transform transform { get; internal set; }
        public GameObject gameObject { get; internal set; }
        public ContactPoint2D[] contacts { get; internal set; }
        public Vector2 relativeVelocity { get; internal set; }
    }

    public struct RaycastHit2D
    {
        public Vector2 point;
        public Vector2 normal;
        public float distance;
        public float fraction;
        public Collider2D collider;

        public Transform transform
        {
            get { return collider != null ? collider.transform : null; }
        }

        public Rigidbody2D rigidbody
        {
            get { return collider != null ? collider.attachedRigidbody : null; }
        }

        public static implicit operator bool(RaycastHit2D hit)
        {
            return hit.collider != null;
        }
    }
}
