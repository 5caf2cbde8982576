// Stand-in for UnityEngine.Collision: the other side of a contact, passed to OnCollisionEnter/Exit.
namespace UnityEngine
{
    public class Collision
    {
        public Collision(Collider other) { collider = other; }

        public Collider collider { get; }
        public GameObject gameObject { get { return collider != null ? collider.gameObject : null; } }
        public Transform transform { get { return collider != null ? collider.transform : null; } }
    }
}
