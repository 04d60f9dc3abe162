// Stand-in for the Unity engine's physics: rays against the enabled BoxColliders of the live objects
// (placeholders hold no collider), and a Rigidbody that keeps the forces it is given.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        bool m_Enabled = true;
        public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public Vector3 size = Vector3.one;

        /// <summary>Slab test of the ray in the box's own space; the distance is measured in world space.</summary>
        internal bool Hit(Vector3 origin, Vector3 dir, float maxDistance, out float distance, out Vector3 normal)
        {
            distance = 0f;
            normal = Vector3.zero;
            Vector3 o = transform.InverseTransformPoint(origin) - center;
            Vector3 end = transform.InverseTransformPoint(origin + dir.normalized * maxDistance) - center;
            Vector3 d = end - o;
            float tMin = 0f, tMax = 1f;
            int axis = -1;
            for (int i = 0; i < 3; i++)
            {
                float h = size[i] * 0.5f;
                if (Math.Abs(d[i]) < 1e-9f)
                {
                    if (o[i] < -h || o[i] > h) return false;
                    continue;
                }
                float t1 = (-h - o[i]) / d[i], t2 = (h - o[i]) / d[i];
                if (t1 > t2) { float t = t1; t1 = t2; t2 = t; }
                if (t1 > tMin) { tMin = t1; axis = i; }
                tMax = Math.Min(tMax, t2);
                if (tMin > tMax) return false;
            }
            distance = tMin * maxDistance;
            Vector3 n = Vector3.zero;
            if (axis >= 0) n[axis] = d[axis] > 0f ? -1f : 1f;
            normal = transform.TransformDirection(n).normalized;
            return true;
        }
    }

    public struct RaycastHit
    {
        public Vector3 point, normal;
        public float distance;
        public Collider collider;
        public Transform transform { get { return collider == null ? null : collider.transform; } }
    }

    public static class Physics
    {
        /// <summary>
        /// Only enabled BoxColliders are tested, and a ray that starts inside a box hits it at
        /// distance 0; Unity also tests other collider types and does not report a collider that
        /// the ray starts inside.
        /// </summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit();
            bool found = false;
            Stack<GameObject> open = new Stack<GameObject>(Enumerable.Reverse(PlayerLoop.s_Roots));
            while (open.Count > 0)
            {
                GameObject go = open.Pop();
                if (!go.m_ActiveSelf || go.m_Destroyed || go.m_Asset) continue;
                for (int i = go.transform.m_Children.Count - 1; i >= 0; i--) open.Push(go.transform.m_Children[i].gameObject);
                if (go.m_Placeholder || (layerMask & (1 << go.layer)) == 0) continue;
                foreach (Component c in go.m_Components)
                {
                    BoxCollider box = c as BoxCollider;
                    float distance; Vector3 normal;
                    if (box == null || !box.enabled || !box.Hit(origin, direction, maxDistance, out distance, out normal)) continue;
                    if (found && distance >= hitInfo.distance) continue;
                    found = true;
                    hitInfo.distance = distance;
                    hitInfo.normal = normal;
                    hitInfo.point = origin + direction.normalized * distance;
                    hitInfo.collider = box;
                }
            }
            return found;
        }
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            return Raycast(origin, direction, out hitInfo, maxDistance, ~0);
        }
    }

    public class Rigidbody : Component
    {
        /// <summary>The forces given so far (nothing is simulated).</summary>
        public Vector3 m_Force = Vector3.zero;
        /// <summary>
        /// Forces are only summed into m_Force; unlike Unity, nothing is simulated here, so the
        /// body never moves.
        /// </summary>
        public void AddForce(Vector3 force) { m_Force += force; }
    }
}
