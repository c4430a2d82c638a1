// Stand-in for the Unity engine (UnityEngine.Random): headless, no renderer.
namespace UnityEngine
{
    public static class Random
    {
        /// <summary>
        /// Seeded with 0 here, so unseeded runs repeat; Unity seeds its generator at startup with a
        /// varying value.
        /// </summary>
        static System.Random rng = new System.Random(0);
        static int m_Seed;
        public static void InitState(int seed) { m_Seed = seed; rng = new System.Random(seed); }
        public static int seed { get { return m_Seed; } set { InitState(value); } }
        public static float value { get { return (float)(rng.Next(0x1000001) / (double)0x1000000); } }
        public static float Range(float min, float max) { return min + (max - min) * value; }
        public static int Range(int min, int max) { return max <= min ? min : rng.Next(min, max); }
        public static Vector2 insideUnitCircle { get { Vector2 v; do v = new Vector2(Range(-1f, 1f), Range(-1f, 1f)); while (v.sqrMagnitude > 1f); return v; } }
        public static Vector3 insideUnitSphere { get { Vector3 v; do v = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f)); while (v.sqrMagnitude > 1f); return v; } }
        public static Vector3 onUnitSphere { get { Vector3 v; do v = insideUnitSphere; while (v.sqrMagnitude < 1e-4f); return v.normalized; } }
    }
}
