/*
 * Stand-in for UnityEngine's Rigidbody2D (with ForceMode2D and RigidbodyInterpolation2D).
 * Not the real library: a plain body that Physics2D.Simulate moves each fixed step
 * (gravity, accumulated force, linear drag, spin with angular drag unless fixedAngle).
 */
using System;

namespace UnityEngine
{
    public enum ForceMode2D { Force = 0, Impulse = 1 }

    public enum RigidbodyInterpolation2D { None = 0, Interpolate = 1, Extrapolate = 2 }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float angularVelocity;          // degrees per second
        public float gravityScale = 1f;
        public float drag;
        public float angularDrag = 0.05f;
        public float mass = 1f;
        public bool isKinematic;
        public bool fixedAngle;
        public RigidbodyInterpolation2D interpolation;

        // Force and torque added since the last step (ForceMode2D.Force).
        private Vector2 force;
        private float torque;

        public Vector2 position
        {
            get { Vector3 p = transform.position; return new Vector2(p.x, p.y); }
            set { transform.position = new Vector3(value.x, value.y, transform.position.z); }
        }

        public void AddForce(Vector2 f, ForceMode2D mode = ForceMode2D.Force)
        {
            if (mode == ForceMode2D.Impulse)
                velocity = velocity + f * (1f / mass);
            else
                force = force + f;
        }

        public void AddTorque(float t, ForceMode2D mode = ForceMode2D.Force)
        {
            if (mode == ForceMode2D.Impulse)
                angularVelocity += t / mass;
            else
                torque += t;
        }

        /// One fixed step of motion; called by Physics2D.Simulate for bodies on active objects.
        internal void Step(float dt)
        {
            if (!isKinematic)
            {
                Vector2 v = velocity + (Physics2D.gravity * gravityScale + force * (1f / mass)) * dt;
                velocity = v * (1f / (1f + drag * dt));
                Transform t = transform;
                Vector3 p = t.position;
                t.position = new Vector3(p.x + velocity.x * dt, p.y + velocity.y * dt, p.z);
                if (fixedAngle)
                    angularVelocity = 0f;
                else
                {
                    angularVelocity = (angularVelocity + torque / mass * dt) / (1f + angularDrag * dt);
                    if (angularVelocity != 0f)
                    {
                        Vector3 e = t.eulerAngles;
                        t.eulerAngles = new Vector3(e.x, e.y, e.z + angularVelocity * dt);
                    }
                }
            }
            force = Vector2.zero;
            torque = 0f;
        }
    }
}
