// Stand-in for the Unity engine: legacy Animation; clips only advance their time and end.
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Animation : Behaviour, IEngineTick, IEngineCloneable
    {
        public bool playAutomatically = true;
        public WrapMode wrapMode;
        List<AnimationState> states = new List<AnimationState>();
        AnimationClip defaultClip;

        public AnimationClip clip
        {
            get { return defaultClip ?? (states.Count > 0 ? states[0].clip : null); }
            set { defaultClip = value; }
        }

        public AnimationState this[string name]
        {
            get { return states.Find(s => s.name == name); }
        }

        public void AddClip(AnimationClip clip, string name)
        {
            states.RemoveAll(s => s.name == name);
            states.Add(new AnimationState { clip = clip, name = name, length = clip.length, wrapMode = clip.wrapMode });
        }

        // Stand-in only: adds a clip of that length.
        public void engineAddClip(string name, float length)
        {
            AddClip(new AnimationClip { name = name, length = length }, name);
        }

        public bool Play()
        {
            AnimationClip c = clip;
            AnimationState s = c == null ? null : states.Find(x => x.clip == c);
            return s != null && Play(s.name);
        }

        public bool Play(string animation)
        {
            AnimationState s = this[animation];
            if (s == null) return false;
            foreach (AnimationState o in states)
                if (o.layer == s.layer) o.enabled = false;
            s.enabled = true;
            s.weight = 1f;
            s.time = 0f;
            return true;
        }

        /// <summary>
        /// This stub switches to the clip at once, with no fade, unlike Unity, which blends the two
        /// over a fade length (0.3 seconds by default).
        /// </summary>
        public bool CrossFade(string animation) { return Play(animation); }

        public void Stop()
        {
            foreach (AnimationState s in states) { s.enabled = false; s.time = 0f; }
        }

        public void Stop(string name)
        {
            AnimationState s = this[name];
            if (s != null) { s.enabled = false; s.time = 0f; }
        }

        public bool IsPlaying(string name)
        {
            AnimationState s = this[name];
            return s != null && s.enabled;
        }

        public bool isPlaying { get { return states.Exists(s => s.enabled); } }

        /// <summary>
        /// Only each enabled state's time moves here; no curve is sampled and no transform changes,
        /// unlike Unity, where playing a clip animates the object.
        /// </summary>
        void IEngineTick.engineTick(float dt)
        {
            if (!enabled) return;
            foreach (AnimationState s in states)
            {
                if (!s.enabled) continue;
                s.time += dt * s.speed;
                WrapMode w = s.wrapMode == WrapMode.Default ? wrapMode : s.wrapMode;
                if (w == WrapMode.Loop || w == WrapMode.PingPong || w == WrapMode.ClampForever) continue;
                if (s.time >= s.length || s.time < 0f) { s.enabled = false; s.time = 0f; }
            }
        }

        void IEngineCloneable.engineCloned()
        {
            states = states.ConvertAll(s => s.copy());
        }
    }
}
