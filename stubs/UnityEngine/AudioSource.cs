// Stand-in for the Unity engine: an audio source that only tracks play time.
namespace UnityEngine
{
    public sealed class AudioSource : Behaviour, IEngineTick
    {
        public AudioClip clip;
        public float volume = 1f;
        public float pitch = 1f;
        public bool mute;
        public bool loop;
        public bool playOnAwake = true;
        public float time;
        public bool isPlaying { get; private set; }
        // Stand-in only: the name of the last clip given to PlayOneShot.
        public string lastOneShot;
        bool paused;

        public void Play() { if (!paused) time = 0f; isPlaying = true; paused = false; }
        public void Stop() { isPlaying = false; paused = false; time = 0f; }
        public void Pause() { if (isPlaying) { isPlaying = false; paused = true; } }
        public void PlayOneShot(AudioClip clip) { lastOneShot = clip != null ? clip.name : null; }
        public void PlayOneShot(AudioClip clip, float volumeScale) { PlayOneShot(clip); }

        // Non-loop clips end after their length; a missing or empty clip lasts one tick unless looping.
        void IEngineTick.engineTick(float dt)
        {
            if (!isPlaying) return;
            time += dt * pitch;
            float len = clip != null ? clip.length : 0f;
            if (len > 0f && time >= len)
            {
                if (loop) time %= len;
                else Stop();
            }
            else if (len <= 0f && !loop) Stop();
        }
    }
}
