// Stand-in for UnityEngine.Collider and its shapes: each collider gives its shape in world space
// (from its transform's position, rotation and scale) for the physics queries. Nothing is drawn.
namespace UnityEngine
{
    public class Collider : Component
    {
        static Collider() { Physics.Hook(); }

        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }
        public PhysicMaterial material { get; set; } = new PhysicMaterial();

        public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>(); } }

        // The world shape for queries; null when the collider takes no part in them.
        internal virtual PhysicsShape GetWorldShape() { return null; }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;

        internal override PhysicsShape GetWorldShape()
        {
            Vector3 c = transform.TransformPoint(center);
            Vector3 s = transform.lossyScale;
            float r = radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Max(Mathf.Abs(s.y), Mathf.Abs(s.z)));
            return PhysicsShape.Capsule(c, c, r);
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;

        internal override PhysicsShape GetWorldShape()
        {
            Vector3 half = Vector3.Scale(size, transform.lossyScale) * 0.5f;
            half = new Vector3(Mathf.Abs(half.x), Mathf.Abs(half.y), Mathf.Abs(half.z));
            return PhysicsShape.Box(transform.TransformPoint(center), transform.rotation, half);
        }
    }

    public class CapsuleCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;
        public float height { get; set; } = 2f;
        // The axis of the capsule: 0 = X, 1 = Y, 2 = Z.
        public int direction { get; set; } = 1;

        internal override PhysicsShape GetWorldShape()
        {
            Vector3 s = transform.lossyScale;
            s = new Vector3(Mathf.Abs(s.x), Mathf.Abs(s.y), Mathf.Abs(s.z));
            Vector3 axis = direction == 0 ? Vector3.right : direction == 2 ? Vector3.forward : Vector3.up;
            float axisScale = s[direction];
            float r = radius * (direction == 0 ? Mathf.Max(s.y, s.z) : direction == 2 ? Mathf.Max(s.x, s.y) : Mathf.Max(s.x, s.z));
            float half = Mathf.Max(height * axisScale * 0.5f, r) - r;
            Vector3 c = transform.TransformPoint(center);
            Vector3 u = transform.rotation * axis;
            return PhysicsShape.Capsule(c - u * half, c + u * half, r);
        }
    }

    // Only switched on and off by the game; no shape for queries.
    public class MeshCollider : Collider
    {
    }

    // The surface a collider has; held for the scripts that read it.
    public class PhysicMaterial : Object
    {
        public float dynamicFriction { get; set; } = 0.6f;
    }
}
