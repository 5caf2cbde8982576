// Stand-in for UnityEngine.Rigidbody: holds the body's values; its position is its transform's.
// The physics step (PhysicsStep.cs) moves non-kinematic bodies by their velocity.
namespace UnityEngine
{
    public enum ForceMode { Force = 0 }

    public class Rigidbody : Component
    {
        static Rigidbody() { Physics.Hook(); }

        public Vector3 velocity { get; set; }
        public bool isKinematic { get; set; }
        public bool useGravity { get; set; } = true;
        public float mass { get; set; } = 1f;

        public Vector3 position { get { return transform.position; } set { transform.position = value; } }

        public void AddForce(Vector3 force) { AddForce(force, ForceMode.Force); }

        // A force (mass times acceleration) acting over one fixed step changes the velocity.
        public void AddForce(Vector3 force, ForceMode mode)
        {
            if (!isKinematic) velocity += force / mass * Time.fixedDeltaTime;
        }
    }
}
