// A stand-in for the Unity engine: colliders as axis-aligned boxes, and a character controller
// that walks on a floor at y = 0.
using System;

namespace UnityEngine
{
    /// <summary>
    /// A box in the world; a trigger sends OnTriggerEnter and OnTriggerStay where it overlaps another.
    /// </summary>
    public abstract class Collider : Component
    {
        public bool isTrigger;

        public abstract Bounds bounds { get; }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = new Vector3(1, 1, 1);

        /// <summary>
        /// The world box around the turned and scaled box.
        /// </summary>
        public override Bounds bounds
        {
            get
            {
                Vector3 half = Vector3.Scale(size, transform.lossyScale) * 0.5f;
                Quaternion turn = transform.rotation;

                return new Bounds(transform.position, Abs(turn * new Vector3(half.x, 0, 0)) + Abs(turn * new Vector3(0, half.y, 0)) + Abs(turn * new Vector3(0, 0, half.z)));
            }
        }

        static Vector3 Abs(Vector3 v)
        {
            return new Vector3(Math.Abs(v.x), Math.Abs(v.y), Math.Abs(v.z));
        }
    }

    /// <summary>
    /// An upright capsule, kept as its box; nothing it moves goes below the floor at y = 0.
    /// </summary>
    public class CharacterController : Collider
    {
        public Vector3 center;
        public float height;
        public float radius;

        public bool isGrounded { get; private set; }

        public void Move(Vector3 motion)
        {
            Vector3 next = transform.position + motion;

            isGrounded = next.y <= 0;

            if (isGrounded)
            {
                next.y = 0;
            }

            transform.position = next;
        }

        public override Bounds bounds
        {
            get
            {
                Vector3 scale = transform.lossyScale;

                return new Bounds(transform.TransformPoint(center), new Vector3(radius * scale.x, height / 2 * scale.y, radius * scale.z));
            }
        }
    }
}
