// Part of the UnityEngine physics stand-in: the step run after each FixedUpdate pass. It moves
// non-kinematic rigidbodies by their velocity (plus gravity), pushes them out of solid colliders
// (dropping the velocity into the surface), slows those resting on a surface by its friction,
// then sends OnTrigger*/OnCollision* Enter/Stay/Exit
// for the pairs in contact, as the engine does: triggers need a rigidbody on one side, collisions
// a non-kinematic one; pairs whose layers ignore each other are skipped.
using System.Collections.Generic;

namespace UnityEngine
{
    public static partial class Physics
    {
        // Shapes this close count as touching, so a body resting on a floor stays in contact.
        const float ContactSkin = 0.01f;

        static Dictionary<long, Contact> s_Contacts = new Dictionary<long, Contact>();

        struct Contact
        {
            public Collider a, b;
            public bool trigger;
        }

        static Physics() { EngineLoop.FixedStepDone += () => Step(Time.fixedDeltaTime); }

        // Touching the class runs the static constructor that hooks the step into the frame loop.
        internal static void Hook() { }

        static void Step(float dt)
        {
            Rigidbody[] bodies = Object.FindObjectsOfType<Rigidbody>();
            foreach (Rigidbody body in bodies)
            {
                if (body.isKinematic) continue;
                if (body.useGravity) body.velocity += gravity * dt;
                body.transform.position += body.velocity * dt;
            }

            var colliders = new List<Collider>();
            foreach (Collider c in Object.FindObjectsOfType<Collider>())
                if (c.enabled && c.GetWorldShape() != null) colliders.Add(c);

            foreach (Rigidbody body in bodies)
                if (!body.isKinematic) PushOut(body, colliders);
            foreach (Rigidbody body in bodies)
                if (!body.isKinematic && body.useGravity) Friction(body, colliders, dt);

            var shapes = new List<PhysicsShape>();
            foreach (Collider c in colliders) shapes.Add(c.GetWorldShape());
            var current = new Dictionary<long, Contact>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    Rigidbody ra = a.attachedRigidbody, rb = b.attachedRigidbody;
                    if (ra == null && rb == null || ra == rb) continue;
                    if (GetIgnoreLayerCollision(a.gameObject.layer, b.gameObject.layer)) continue;
                    bool trigger = a.isTrigger || b.isTrigger;
                    if (!trigger && (ra == null || ra.isKinematic) && (rb == null || rb.isKinematic)) continue;
                    Vector3 normal;
                    if (shapes[i].Penetration(shapes[j], out normal) < -ContactSkin) continue;
                    current[PairKey(a, b)] = new Contact { a = a, b = b, trigger = trigger };
                }
            }

            Dictionary<long, Contact> previous = s_Contacts;
            s_Contacts = current;
            foreach (var pair in current)
                Send(pair.Value, previous.ContainsKey(pair.Key) ? "Stay" : "Enter");
            // As in the engine, a pair ended by disabling or destroying a collider sends no Exit.
            foreach (var pair in previous)
                if (!current.ContainsKey(pair.Key) && Live(pair.Value.a) && Live(pair.Value.b)) Send(pair.Value, "Exit");
        }

        static bool Live(Collider c) { return c != null && c.enabled && c.gameObject.activeInHierarchy; }

        static void PushOut(Rigidbody body, List<Collider> colliders)
        {
            foreach (Collider own in colliders)
            {
                if (own.isTrigger || own.attachedRigidbody != body) continue;
                foreach (Collider other in colliders)
                {
                    if (other.isTrigger || other.attachedRigidbody == body) continue;
                    if (GetIgnoreLayerCollision(own.gameObject.layer, other.gameObject.layer)) continue;
                    Vector3 normal;
                    float depth = own.GetWorldShape().Penetration(other.GetWorldShape(), out normal);
                    if (depth <= 0f) continue;
                    body.transform.position += normal * depth;
                    float into = Vector3.Dot(body.velocity, normal);
                    if (into < 0f) body.velocity -= normal * into;
                }
            }
        }

        // A body resting on a surface (touching it from above) slows along it by the surface's
        // friction: the average of the two materials' dynamic friction times gravity, each second.
        static void Friction(Rigidbody body, List<Collider> colliders, float dt)
        {
            float friction = 0f;
            foreach (Collider own in colliders)
            {
                if (own.isTrigger || own.attachedRigidbody != body) continue;
                foreach (Collider other in colliders)
                {
                    if (other.isTrigger || other.attachedRigidbody == body) continue;
                    if (GetIgnoreLayerCollision(own.gameObject.layer, other.gameObject.layer)) continue;
                    Vector3 normal;
                    if (own.GetWorldShape().Penetration(other.GetWorldShape(), out normal) < -ContactSkin || normal.y < 0.7f) continue;
                    friction = Mathf.Max(friction, (own.material.dynamicFriction + other.material.dynamicFriction) * 0.5f);
                }
            }
            if (friction <= 0f) return;
            Vector3 velocity = body.velocity;
            Vector3 along = new Vector3(velocity.x, 0f, velocity.z);
            float speed = along.magnitude;
            float slowed = Mathf.Max(0f, speed - friction * -gravity.y * dt);
            if (speed > 0f) body.velocity = new Vector3(velocity.x * slowed / speed, velocity.y, velocity.z * slowed / speed);
        }

        static long PairKey(Collider a, Collider b)
        {
            return ((long)a.GetInstanceID() << 32) ^ (uint)b.GetInstanceID();
        }

        static void Send(Contact contact, string phase)
        {
            if (contact.trigger)
            {
                SendTo(contact.a, "OnTrigger" + phase, contact.b);
                SendTo(contact.b, "OnTrigger" + phase, contact.a);
            }
            else
            {
                SendTo(contact.a, "OnCollision" + phase, new Collision(contact.b));
                SendTo(contact.b, "OnCollision" + phase, new Collision(contact.a));
            }
        }

        // The message goes to the collider's object and to its rigidbody's object when that differs.
        static void SendTo(Collider receiver, string message, object argument)
        {
            if (receiver == null || receiver.gameObject == null) return;
            receiver.gameObject.SendMessage(message, argument, SendMessageOptions.DontRequireReceiver);
            Rigidbody body = receiver.attachedRigidbody;
            if (body != null && body.gameObject != receiver.gameObject)
                body.gameObject.SendMessage(message, argument, SendMessageOptions.DontRequireReceiver);
        }
    }
}
