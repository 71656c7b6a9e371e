// Stand-in for UnityEngine.Physics (Unity engine): raycasts and overlaps against enabled BoxColliders of active objects.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Physics
    {
        const int DefaultRaycastLayers = ~4;

        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            return Raycast(ray, out hitInfo, float.PositiveInfinity, DefaultRaycastLayers);
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit();
            float best = maxDistance;
            foreach (GameObject g in Host.objects)
            {
                if (!g.live || ((1 << g.layer) & layerMask) == 0)
                {
                    continue;
                }
                foreach (Component c in g.components)
                {
                    BoxCollider b = c as BoxCollider;
                    float d;
                    if (b != null && b.enabled && !b.destroyed && Hit(b, ray, out d) && d <= best)
                    {
                        best = d;
                        hitInfo.collider = b;
                        hitInfo.distance = d;
                        hitInfo.point = ray.origin + ray.direction * d;
                    }
                }
            }
            return hitInfo.collider != null;
        }

        static bool Hit(BoxCollider b, Ray ray, out float dist)
        {
            Transform t = b.transform;
            Vector3 o = t.InverseTransformPoint(ray.origin);
            Vector3 dir = t.InverseTransformPoint(ray.origin + ray.direction) - o;
            Vector3 min = b.center - b.size * 0.5f;
            Vector3 max = b.center + b.size * 0.5f;
            float enter = 0f;
            float exit = float.PositiveInfinity;
            dist = 0f;
            for (int i = 0; i < 3; i++)
            {
                float oi = i == 0 ? o.x : i == 1 ? o.y : o.z;
                float di = i == 0 ? dir.x : i == 1 ? dir.y : dir.z;
                float lo = i == 0 ? min.x : i == 1 ? min.y : min.z;
                float hi = i == 0 ? max.x : i == 1 ? max.y : max.z;
                if (Math.Abs(di) < 1e-9f)
                {
                    if (oi < lo - 1e-5f || oi > hi + 1e-5f)
                    {
                        return false;
                    }
                    continue;
                }
                float a = (lo - oi) / di;
                float z = (hi - oi) / di;
                enter = Math.Max(enter, Math.Min(a, z));
                exit = Math.Min(exit, Math.Max(a, z));
            }
            dist = enter;
            return enter <= exit;
        }

        internal static bool Overlap(BoxCollider a, BoxCollider b)
        {
            Vector3[] pa = a.Corners();
            Vector3[] pb = b.Corners();
            List<Vector3> axes = new List<Vector3>();
            Vector3[] ea = { pa[1] - pa[0], pa[2] - pa[0], pa[4] - pa[0] };
            Vector3[] eb = { pb[1] - pb[0], pb[2] - pb[0], pb[4] - pb[0] };
            axes.AddRange(ea);
            axes.AddRange(eb);
            axes.Add(Vector3.Cross(ea[0], ea[1]));
            axes.Add(Vector3.Cross(eb[0], eb[1]));
            foreach (Vector3 x in ea)
            {
                foreach (Vector3 y in eb)
                {
                    axes.Add(Vector3.Cross(x, y));
                }
            }
            foreach (Vector3 axis in axes)
            {
                if (axis.magnitude < 1e-6f)
                {
                    continue;
                }
                float amin = float.MaxValue, amax = float.MinValue, bmin = float.MaxValue, bmax = float.MinValue;
                for (int i = 0; i < 8; i++)
                {
                    float p = Vector3.Dot(pa[i], axis);
                    float q = Vector3.Dot(pb[i], axis);
                    amin = Math.Min(amin, p);
                    amax = Math.Max(amax, p);
                    bmin = Math.Min(bmin, q);
                    bmax = Math.Max(bmax, q);
                }
                if (amax < bmin || bmax < amin)
                {
                    return false;
                }
            }
            return true;
        }
    }
}
