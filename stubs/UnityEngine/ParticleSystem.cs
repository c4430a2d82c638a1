// Stand-in for the Unity engine: a particle system that only keeps its play time.
namespace UnityEngine
{
    public sealed class ParticleSystem : Component, IEngineTick
    {
        public float duration = 1f;
        public bool loop = true;
        public bool emit = true;
        public bool playOnAwake = true;
        public float time { get; set; }
        public bool isPlaying { get; private set; }
        bool awoken;

        public void Play()
        {
            awoken = true;
            isPlaying = true;
        }

        public void Stop()
        {
            awoken = true;
            isPlaying = false;
            time = 0f;
        }

        public void Clear() { }

        void IEngineTick.engineTick(float dt)
        {
            // playOnAwake: starts on its first frame in an active object.
            if (!awoken) { awoken = true; isPlaying = playOnAwake; }
            if (!isPlaying) return;
            time += dt;
            if (time >= duration)
            {
                if (loop) time %= duration;
                else Stop();
            }
        }
    }
}
