// Stand-in for the Unity engine (UnityEngine.Bounds): headless, no renderer.
namespace UnityEngine
{
    public struct Bounds
    {
        public Bounds(Vector3 center, Vector3 size) { this.center = center; extents = size * 0.5f; }
        public Vector3 center { get; set; }
        public Vector3 extents { get; set; }
        public Vector3 size { get { return extents * 2f; } set { extents = value * 0.5f; } }
        public Vector3 min { get { return center - extents; } }
        public Vector3 max { get { return center + extents; } }
        /// <summary>
        /// This is private here, unlike Unity's public SetMinMax; the centre goes halfway between
        /// the two corners and the extents are half their difference.
        /// </summary>
        void setMinMax(Vector3 mn, Vector3 mx) { extents = (mx - mn) * 0.5f; center = mn + extents; }
        public bool Contains(Vector3 p) { Vector3 a = min, b = max; return p.x >= a.x && p.x <= b.x && p.y >= a.y && p.y <= b.y && p.z >= a.z && p.z <= b.z; }
        public bool Intersects(Bounds o) { Vector3 a = min, b = max, c = o.min, d = o.max; return a.x <= d.x && b.x >= c.x && a.y <= d.y && b.y >= c.y && a.z <= d.z && b.z >= c.z; }
        public void Encapsulate(Vector3 p) { setMinMax(Vector3.Min(min, p), Vector3.Max(max, p)); }
        public void Encapsulate(Bounds o) { Encapsulate(o.center - o.extents); Encapsulate(o.center + o.extents); }
        public bool IntersectRay(Ray ray, out float distance)
        {
            float t0 = float.NegativeInfinity, t1 = float.PositiveInfinity;
            Vector3 o = ray.origin, d = ray.direction, a = min, b = max;
            for (int i = 0; i < 3; i++)
            {
                float oi = i == 0 ? o.x : i == 1 ? o.y : o.z, di = i == 0 ? d.x : i == 1 ? d.y : d.z;
                float lo = i == 0 ? a.x : i == 1 ? a.y : a.z, hi = i == 0 ? b.x : i == 1 ? b.y : b.z;
                if (Mathf.Abs(di) < 1e-12f) { if (oi < lo || oi > hi) { distance = 0f; return false; } continue; }
                float n = (lo - oi) / di, f = (hi - oi) / di;
                if (n > f) { float s = n; n = f; f = s; }
                t0 = Mathf.Max(t0, n); t1 = Mathf.Min(t1, f);
                if (t0 > t1) { distance = 0f; return false; }
            }
            if (t1 < 0f) { distance = 0f; return false; }
            distance = t0 < 0f ? 0f : t0;
            return true;
        }
    }
}
