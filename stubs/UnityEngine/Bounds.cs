// Stand-in for UnityEngine.Bounds: an axis-aligned 3D box.
using System;

namespace UnityEngine
{
    [Serializable]
    public struct Bounds
    {
        public Vector3 center;
        public Vector3 extents;

        public Bounds(Vector3 center, Vector3 size)
        {
            this.center = center;
            extents = size * 0.5f;
        }

        /// <summary>
        /// This stub has only these members; Unity's Bounds also has size, Contains and
        /// Encapsulate.
        /// </summary>
        public Vector3 min => center - extents;
        public Vector3 max => center + extents;

        /// <summary>Slab test; distance along the (normalized) ray to the entry point.</summary>
        public bool IntersectRay(Ray ray, out float distance)
        {
            distance = 0f;
            float tMin = float.NegativeInfinity, tMax = float.PositiveInfinity;
            Vector3 o = ray.origin, d = ray.direction, lo = min, hi = max;
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(d[i]) < 1e-9f)
                {
                    if (o[i] < lo[i] || o[i] > hi[i])
                    {
                        return false;
                    }
                    continue;
                }
                float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
                tMin = Math.Max(tMin, Math.Min(t1, t2));
                tMax = Math.Min(tMax, Math.Max(t1, t2));
            }
            if (tMax < Math.Max(tMin, 0f))
            {
                return false;
            }
            distance = Math.Max(tMin, 0f);
            return true;
        }

        public override string ToString() => $"Center: {center}, Extents: {extents}";
    }
}
