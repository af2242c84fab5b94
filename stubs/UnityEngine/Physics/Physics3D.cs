/*
 * Stand-in for UnityEngine's 3D physics types: Rigidbody, RigidbodyConstraints, RigidbodyInterpolation,
 * ForceMode, Collider, SphereCollider, BoxCollider, Joint, FixedJoint. Not the real
 * library. Rigidbody moves under gravity and forces (Physics2D.Simulate steps it); colliders and
 * joints only hold their values (no 3D contacts, joints never pull or break).
 */
using System;

namespace UnityEngine
{
    public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2, Acceleration = 5 }

    public enum RigidbodyInterpolation { None = 0, Interpolate = 1, Extrapolate = 2 }

    [Flags]
    public enum RigidbodyConstraints
    {
        None = 0,
        FreezePositionX = 2,
        FreezePositionY = 4,
        FreezePositionZ = 8,
        FreezeRotationX = 16,
        FreezeRotationY = 32,
        FreezeRotationZ = 64,
        FreezePosition = 14,
        FreezeRotation = 112,
        FreezeAll = 126
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 angularVelocity;
        public float mass = 1f;
        public float drag;
        public float angularDrag = 0.05f;
        public bool useGravity = true;
        public bool isKinematic;
        public RigidbodyConstraints constraints;
        public RigidbodyInterpolation interpolation;

        // Force added since the last step (ForceMode.Force / Acceleration as force * mass).
        private Vector3 force;

        public Vector3 position
        {
            get { return transform.position; }
            set { transform.position = value; }
        }

        public Quaternion rotation
        {
            get { return transform.rotation; }
            set { transform.rotation = value; }
        }

        public void MovePosition(Vector3 p)
        {
            // The body jumps to the new position at once, whereas Unity applies MovePosition
            // during the next physics step.
            transform.position = p;
        }

        public void MoveRotation(Quaternion r)
        {
            transform.rotation = r;
        }

        public void AddForce(Vector3 f, ForceMode mode = ForceMode.Force)
        {
            switch (mode)
            {
                case ForceMode.Impulse: velocity = velocity + f * (1f / mass); break;
                case ForceMode.VelocityChange: velocity = velocity + f; break;
                case ForceMode.Acceleration: force = force + f * mass; break;
                default: force = force + f; break;
            }
        }

        /// One fixed step of motion; called by Physics2D.Simulate for bodies on active objects.
        internal void Step(float dt)
        {
            // Only linear motion is simulated here: angularVelocity, angularDrag and the rotation
            // constraints are never applied, so unlike Unity the body never turns.
            if (!isKinematic)
            {
                Vector3 v = velocity + force * (dt / mass);
                // Gravity is fixed at (0, -9.81, 0) here, whereas Unity uses the settable
                // Physics.gravity.
                if (useGravity)
                    v = v + new Vector3(0f, -9.81f, 0f) * dt;
                v = v * (1f / (1f + drag * dt));
                if ((constraints & RigidbodyConstraints.FreezePositionX) != 0) v.x = 0f;
                if ((constraints & RigidbodyConstraints.FreezePositionY) != 0) v.y = 0f;
                if ((constraints & RigidbodyConstraints.FreezePositionZ) != 0) v.z = 0f;
                velocity = v;
                transform.position = transform.position + v * dt;
            }
            force = Vector3.zero;
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;

        public Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    Rigidbody rb = t.GetComponent<Rigidbody>();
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
                Vector3 s = transform.lossyScale;
                Vector3 abs = new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z));
                Vector3 c = LocalCenter();
                Vector3 p = transform.position + new Vector3(c.x * s.x, c.y * s.y, c.z * s.z);
                return new Bounds(p, WorldSize(abs));
            }
        }

        internal virtual Vector3 LocalCenter()
        {
            return Vector3.zero;
        }

        internal virtual Vector3 WorldSize(Vector3 absScale)
        {
            return absScale;
        }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;

        internal override Vector3 LocalCenter() { return center; }

        internal override Vector3 WorldSize(Vector3 s)
        {
            float d = 2f * radius * Math.Max(s.x, Math.Max(s.y, s.z));
            return new Vector3(d, d, d);
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = new Vector3(1f, 1f, 1f);

        internal override Vector3 LocalCenter() { return center; }

        internal override Vector3 WorldSize(Vector3 s)
        {
            return new Vector3(size.x * s.x, size.y * s.y, size.z * s.z);
        }
    }

    public class Joint : Component
    {
        public Rigidbody connectedBody;
        public float breakForce = float.PositiveInfinity;
        public float breakTorque = float.PositiveInfinity;
    }

    public class FixedJoint : Joint
    {
    }
}
