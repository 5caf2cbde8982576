// Stand-in for UnityEngine.Physics: queries answered from the enabled colliders of the live scene
// objects, each taken as a simple shape in world space. Triggers are hit, as with the engine's
// default settings. Also holds gravity and the table of layers that ignore each other (every layer
// meets every other until IgnoreLayerCollision says otherwise).
using System.Collections.Generic;

namespace UnityEngine
{
    public static partial class Physics
    {
        public const int DefaultRaycastLayers = ~(1 << 2);   // all but "Ignore Raycast"
        public const int AllLayers = -1;

        static readonly bool[,] s_IgnoreLayers = new bool[32, 32];

        public static Vector3 gravity { get; set; } = new Vector3(0f, -9.81f, 0f);

        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
        {
            s_IgnoreLayers[layer1, layer2] = ignore;
            s_IgnoreLayers[layer2, layer1] = ignore;
        }

        public static bool GetIgnoreLayerCollision(int layer1, int layer2) { return s_IgnoreLayers[layer1, layer2]; }

        // The colliders taking part in queries for a mask, with their world shapes.
        static List<KeyValuePair<Collider, PhysicsShape>> Candidates(int layerMask)
        {
            var list = new List<KeyValuePair<Collider, PhysicsShape>>();
            foreach (Collider collider in Object.FindObjectsOfType<Collider>())
            {
                if (!collider.enabled || (layerMask & (1 << collider.gameObject.layer)) == 0) continue;
                PhysicsShape shape = collider.GetWorldShape();
                // Colliders whose GetWorldShape gives null are never returned by any query here.
                // MeshCollider has no shape in this stub, so mesh colliders are never hit, unlike
                // Unity, which queries them like any other collider.
                if (shape != null) list.Add(new KeyValuePair<Collider, PhysicsShape>(collider, shape));
            }
            return list;
        }

        static Collider[] Overlap(PhysicsShape query, int layerMask)
        {
            var found = new List<Collider>();
            foreach (var candidate in Candidates(layerMask))
                if (candidate.Value.Overlaps(query)) found.Add(candidate.Key);
            return found.ToArray();
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius) { return OverlapSphere(position, radius, AllLayers); }

        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask)
        {
            return Overlap(PhysicsShape.Capsule(position, position, radius), layerMask);
        }

        public static Collider[] OverlapBox(Vector3 center, Vector3 halfExtents)
        {
            return Overlap(PhysicsShape.Box(center, Quaternion.identity, halfExtents), AllLayers);
        }

        public static Collider[] OverlapCapsule(Vector3 point0, Vector3 point1, float radius)
        {
            return Overlap(PhysicsShape.Capsule(point0, point1, radius), AllLayers);
        }

        public static bool CheckSphere(Vector3 position, float radius, int layerMask)
        {
            return OverlapSphere(position, radius, layerMask).Length > 0;
        }

        static List<RaycastHit> RaycastHits(Ray ray, float maxDistance, int layerMask)
        {
            var hits = new List<RaycastHit>();
            if (ray.direction.sqrMagnitude < 1E-12f) return hits;
            foreach (var candidate in Candidates(layerMask))
            {
                float distance;
                Vector3 normal;
                if (candidate.Value.Raycast(ray.origin, ray.direction, maxDistance, out distance, out normal))
                    hits.Add(new RaycastHit { point = ray.GetPoint(distance), normal = normal, distance = distance, collider = candidate.Key });
            }
            return hits;
        }

        // The nearest hit along the ray.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit();
            bool found = false;
            foreach (RaycastHit hit in RaycastHits(ray, maxDistance, layerMask))
            {
                if (!found || hit.distance < hitInfo.distance) hitInfo = hit;
                found = true;
            }
            return found;
        }

        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance)
        {
            return RaycastHits(ray, maxDistance, DefaultRaycastLayers).ToArray();
        }
    }
}
