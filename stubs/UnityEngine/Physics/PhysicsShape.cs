// Part of the UnityEngine physics stand-in: the two simple world shapes queries use, a capsule
// (segment a-b swept by a radius; a sphere when a == b) and an oriented box, with their
// overlap (penetration) and ray tests.
using System;

namespace UnityEngine
{
    internal sealed class PhysicsShape
    {
        public bool isBox;
        public Vector3 a, b;            // capsule segment
        public float radius;
        public Vector3 center;          // box
        public Quaternion rotation;
        public Vector3 half;

        public static PhysicsShape Capsule(Vector3 a, Vector3 b, float radius)
        {
            return new PhysicsShape { a = a, b = b, radius = radius };
        }

        public static PhysicsShape Box(Vector3 center, Quaternion rotation, Vector3 half)
        {
            return new PhysicsShape { isBox = true, center = center, rotation = rotation, half = half };
        }

        public bool Overlaps(PhysicsShape other)
        {
            Vector3 normal;
            return Penetration(other, out normal) >= 0f;
        }

        // How deep this shape sinks into the other (negative: the gap between them), and the
        // direction that moves this shape out of the other.
        public float Penetration(PhysicsShape other, out Vector3 normal)
        {
            if (!isBox && !other.isBox)
            {
                Vector3 p, q;
                ClosestSegmentPoints(a, b, other.a, other.b, out p, out q);
                return radius + other.radius - Separate(p, q, out normal);
            }
            if (isBox && other.isBox) return BoxesPenetration(this, other, out normal);
            if (isBox)
            {
                float depth = other.Penetration(this, out normal);
                normal = -normal;
                return depth;
            }
            return CapsuleIntoBox(this, other, out normal);
        }

        static float Separate(Vector3 p, Vector3 q, out Vector3 normal)
        {
            Vector3 d = p - q;
            float dist = d.magnitude;
            normal = dist > 1E-6f ? d / dist : Vector3.up;
            return dist;
        }

        Vector3 ToLocal(Vector3 p) { return Quaternion.Inverse(rotation) * (p - center); }

        Vector3 ClampLocal(Vector3 local)
        {
            return new Vector3(Mathf.Clamp(local.x, -half.x, half.x), Mathf.Clamp(local.y, -half.y, half.y), Mathf.Clamp(local.z, -half.z, half.z));
        }

        // Distance from a point to the box (0 inside).
        float PointDistance(Vector3 p)
        {
            Vector3 local = ToLocal(p);
            return (local - ClampLocal(local)).magnitude;
        }

        // The capsule against the box: the distance along the segment is convex, so a ternary
        // search finds its nearest point.
        static float CapsuleIntoBox(PhysicsShape capsule, PhysicsShape box, out Vector3 normal)
        {
            float lo = 0f, hi = 1f;
            for (int i = 0; i < 50; i++)
            {
                float m1 = lo + (hi - lo) / 3f, m2 = hi - (hi - lo) / 3f;
                if (box.PointDistance(Vector3.LerpUnclamped(capsule.a, capsule.b, m1)) <= box.PointDistance(Vector3.LerpUnclamped(capsule.a, capsule.b, m2))) hi = m2;
                else lo = m1;
            }
            Vector3 local = box.ToLocal(Vector3.LerpUnclamped(capsule.a, capsule.b, (lo + hi) * 0.5f));
            Vector3 clamped = box.ClampLocal(local);
            Vector3 outside = local - clamped;
            float dist = outside.magnitude;
            if (dist > 1E-6f)
            {
                normal = box.rotation * (outside / dist);
                return capsule.radius - dist;
            }
            // The segment reaches inside the box: leave through the nearest face.
            int axis = 0;
            for (int i = 1; i < 3; i++)
                if (box.half[i] - Math.Abs(local[i]) < box.half[axis] - Math.Abs(local[axis])) axis = i;
            Vector3 n = Vector3.zero;
            n[axis] = local[axis] >= 0f ? 1f : -1f;
            normal = box.rotation * n;
            return box.half[axis] - Math.Abs(local[axis]) + capsule.radius;
        }

        static Vector3 ClosestOnSegment(Vector3 p, Vector3 a, Vector3 b)
        {
            Vector3 ab = b - a;
            float len2 = Vector3.Dot(ab, ab);
            if (len2 < 1E-12f) return a;
            return a + ab * Mathf.Clamp01(Vector3.Dot(p - a, ab) / len2);
        }

        static void ClosestSegmentPoints(Vector3 p1, Vector3 q1, Vector3 p2, Vector3 q2, out Vector3 c1, out Vector3 c2)
        {
            Vector3 d1 = q1 - p1, d2 = q2 - p2, r = p1 - p2;
            float a = Vector3.Dot(d1, d1), e = Vector3.Dot(d2, d2), f = Vector3.Dot(d2, r);
            float s, t;
            if (a < 1E-12f && e < 1E-12f)
            {
                s = 0f;
                t = 0f;
            }
            else if (a < 1E-12f)
            {
                s = 0f;
                t = Mathf.Clamp01(f / e);
            }
            else
            {
                float c = Vector3.Dot(d1, r);
                if (e < 1E-12f)
                {
                    t = 0f;
                    s = Mathf.Clamp01(-c / a);
                }
                else
                {
                    float b = Vector3.Dot(d1, d2);
                    float denom = a * e - b * b;
                    s = denom > 1E-12f ? Mathf.Clamp01((b * f - c * e) / denom) : 0f;
                    t = (b * s + f) / e;
                    if (t < 0f) { t = 0f; s = Mathf.Clamp01(-c / a); }
                    else if (t > 1f) { t = 1f; s = Mathf.Clamp01((b - c) / a); }
                }
            }
            c1 = p1 + d1 * s;
            c2 = p2 + d2 * t;
        }

        // Separating axis test of two oriented boxes; the axis of least overlap gives the normal.
        static float BoxesPenetration(PhysicsShape A, PhysicsShape B, out Vector3 normal)
        {
            Vector3[] ax = { A.rotation * Vector3.right, A.rotation * Vector3.up, A.rotation * Vector3.forward };
            Vector3[] bx = { B.rotation * Vector3.right, B.rotation * Vector3.up, B.rotation * Vector3.forward };
            Vector3 t = B.center - A.center;
            float best = float.PositiveInfinity;
            normal = Vector3.up;
            for (int i = 0; i < 3; i++)
            {
                TestAxis(ax[i], t, ax, A.half, bx, B.half, ref best, ref normal);
                TestAxis(bx[i], t, ax, A.half, bx, B.half, ref best, ref normal);
                for (int j = 0; j < 3; j++)
                    TestAxis(Vector3.Cross(ax[i], bx[j]), t, ax, A.half, bx, B.half, ref best, ref normal);
            }
            return best;
        }

        static void TestAxis(Vector3 axis, Vector3 t, Vector3[] ax, Vector3 ah, Vector3[] bx, Vector3 bh, ref float best, ref Vector3 normal)
        {
            if (axis.sqrMagnitude < 1E-10f) return;
            axis.Normalize();
            float ra = 0f, rb = 0f;
            for (int i = 0; i < 3; i++)
            {
                ra += Math.Abs(Vector3.Dot(ax[i], axis)) * ah[i];
                rb += Math.Abs(Vector3.Dot(bx[i], axis)) * bh[i];
            }
            float along = Vector3.Dot(t, axis);
            float overlap = ra + rb - Math.Abs(along);
            if (overlap < best)
            {
                best = overlap;
                normal = along > 0f ? -axis : axis;
            }
        }

        // First hit of a ray (unit direction) within maxDistance. A ray that starts inside the
        // shape does not hit it, as in the engine.
        public bool Raycast(Vector3 origin, Vector3 dir, float maxDistance, out float distance, out Vector3 normal)
        {
            distance = 0f;
            normal = Vector3.zero;
            bool hit = isBox ? RayBox(origin, dir, out distance, out normal) : RayCapsule(origin, dir, out distance, out normal);
            return hit && distance <= maxDistance;
        }

        bool RayBox(Vector3 origin, Vector3 dir, out float distance, out Vector3 normal)
        {
            distance = 0f;
            normal = Vector3.zero;
            Quaternion inv = Quaternion.Inverse(rotation);
            Vector3 o = inv * (origin - center), d = inv * dir;
            float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
            int enterAxis = -1;
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(d[i]) < 1E-9f)
                {
                    if (o[i] < -half[i] || o[i] > half[i]) return false;
                    continue;
                }
                float t1 = (-half[i] - o[i]) / d[i], t2 = (half[i] - o[i]) / d[i];
                if (t1 > t2) { float tmp = t1; t1 = t2; t2 = tmp; }
                if (t1 > tmin) { tmin = t1; enterAxis = i; }
                if (t2 < tmax) tmax = t2;
                if (tmin > tmax) return false;
            }
            if (enterAxis < 0 || tmin < 0f) return false;
            Vector3 n = Vector3.zero;
            n[enterAxis] = d[enterAxis] > 0f ? -1f : 1f;
            distance = tmin;
            normal = rotation * n;
            return true;
        }

        bool RayCapsule(Vector3 origin, Vector3 dir, out float distance, out Vector3 normal)
        {
            distance = 0f;
            normal = Vector3.zero;
            if ((origin - ClosestOnSegment(origin, a, b)).sqrMagnitude < radius * radius) return false;
            float best = float.PositiveInfinity;
            float t;
            if (RaySphere(origin, dir, a, out t) && t < best) best = t;
            if (RaySphere(origin, dir, b, out t) && t < best) best = t;
            Vector3 ab = b - a;
            float len = ab.magnitude;
            if (len > 1E-6f)
            {
                Vector3 u = ab / len;
                Vector3 dp = dir - u * Vector3.Dot(dir, u);
                Vector3 oc = origin - a;
                Vector3 op = oc - u * Vector3.Dot(oc, u);
                float A = Vector3.Dot(dp, dp), B = Vector3.Dot(op, dp), C = Vector3.Dot(op, op) - radius * radius;
                float disc = B * B - A * C;
                if (A > 1E-12f && disc >= 0f)
                {
                    t = (-B - (float)Math.Sqrt(disc)) / A;
                    float s = Vector3.Dot(origin + dir * t - a, u);
                    if (t >= 0f && s >= 0f && s <= len && t < best) best = t;
                }
            }
            if (float.IsPositiveInfinity(best)) return false;
            distance = best;
            Vector3 p = origin + dir * best;
            normal = (p - ClosestOnSegment(p, a, b)).normalized;
            return true;
        }

        bool RaySphere(Vector3 origin, Vector3 dir, Vector3 c, out float t)
        {
            Vector3 oc = origin - c;
            float bq = Vector3.Dot(oc, dir);
            float cq = Vector3.Dot(oc, oc) - radius * radius;
            float disc = bq * bq - cq;
            t = 0f;
            if (disc < 0f) return false;
            t = -bq - (float)Math.Sqrt(disc);
            return t >= 0f;
        }
    }
}
