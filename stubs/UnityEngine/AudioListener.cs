// Stand-in for the Unity engine: the listener, with the global volume.
namespace UnityEngine
{
    public sealed class AudioListener : Behaviour
    {
        public static float volume = 1f;
    }
}
