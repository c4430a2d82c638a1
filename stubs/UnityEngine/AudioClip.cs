// Stand-in for the Unity engine: a silent audio clip with a length.
namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        public float length;
    }
}
