// Stand-in for the Unity engine: an animation clip is just a name and a length here.
namespace UnityEngine
{
    public class AnimationClip : Object
    {
        public float length;
        public WrapMode wrapMode;
    }
}
