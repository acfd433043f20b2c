// Stand-in for the Unity engine (not on these machines, not rebuilt): a rigid body's spin and
// box colliders. EngineHost.Frame sends the trigger messages of overlapping boxes.
using System;

namespace UnityEngine
{
    public enum ForceMode { Acceleration }

    public class Rigidbody : Component
    {
        public bool isKinematic;
        public float maxAngularVelocity = 7f;
        public Vector3 angularVelocity;

        /// <summary>A torque in local space that changes the spin over this frame, up to the cap.</summary>
        public void AddRelativeTorque(Vector3 torque, ForceMode mode)
        {
            angularVelocity = angularVelocity + transform.rotation * torque * Time.deltaTime;
            if (angularVelocity.magnitude > maxAngularVelocity)
            {
                angularVelocity = angularVelocity * (maxAngularVelocity / angularVelocity.magnitude);
            }
        }
    }

    public class Collider : Behaviour
    {
        public bool isTrigger;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = new Vector3(1, 1, 1);

        /// <summary>Axis-aligned boxes around the object's position.</summary>
        internal bool Overlaps(BoxCollider other)
        {
            Vector3 gap = transform.position + center - other.transform.position - other.center;
            return Math.Abs(gap.x) < (size.x + other.size.x) / 2 && Math.Abs(gap.y) < (size.y + other.size.y) / 2 && Math.Abs(gap.z) < (size.z + other.size.z) / 2;
        }
    }
}
