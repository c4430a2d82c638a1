// Stand-in for the Unity engine: frame time, advanced by EngineHost.step.
namespace UnityEngine
{
    public static class Time
    {
        internal static double now, real;
        static float _timeScale = 1f;

        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float time { get { return (float)now; } }
        /// <summary>
        /// Advances only by the stepped dt, not by wall-clock time as Unity's does.
        /// </summary>
        public static float realtimeSinceStartup { get { return (float)real; } }
        public static float timeScale { get { return _timeScale; } set { _timeScale = value; } }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static int frameCount { get; internal set; }

        internal static void advance(float dt)
        {
            unscaledDeltaTime = dt;
            deltaTime = dt * _timeScale;
            now += deltaTime;
            real += dt;
            frameCount++;
        }

        internal static void reset()
        {
            now = real = 0;
            _timeScale = 1f;
            deltaTime = unscaledDeltaTime = 0f;
            frameCount = 0;
        }
    }
}
