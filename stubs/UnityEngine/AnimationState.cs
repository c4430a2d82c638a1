// Stand-in for the Unity engine: the play state of one clip inside an Animation.
namespace UnityEngine
{
    public class AnimationState
    {
        public AnimationClip clip;
        public string name;
        public float length;
        public float speed = 1f;
        public float weight;
        public float time;
        public int layer;
        public WrapMode wrapMode;
        // An enabled state advances with scaled time (playing).
        public bool enabled;

        internal AnimationState copy() { return (AnimationState)MemberwiseClone(); }
    }
}
