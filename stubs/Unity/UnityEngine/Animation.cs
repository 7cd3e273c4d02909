// Stand-in for Unity's engine API: Animation, AnimationState, AnimationClip and Animator. No pose is computed: a clip
// "plays" for its length in game time and code reads back what is playing, times and lengths. Clips are art: a
// placeholder's Animation gives a blank clip (length 0) for any name asked for.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }
    public enum AnimatorUpdateMode { Normal = 0, AnimatePhysics = 1, UnscaledTime = 2 }

    public sealed class AnimationClip : Object
    {
        public float length { get; set; }
    }

    // Serializable so that a cloned Animation gets copies of its states (the clone owns them).
    [System.Serializable]
    public sealed class AnimationState
    {
        internal Animation m_owner;
        internal float m_startTime;
        internal int m_startFrame;
        internal bool m_playing;
        public AnimationClip clip { get; internal set; }
        public string name { get; set; }
        public float speed { get; set; } = 1f;
        public bool enabled { get; set; }
        public WrapMode wrapMode { get; set; }
        public float length { get { return clip != null ? clip.length : 0f; } }
        /// <summary>
        /// The getter reads 0 whenever the state is not playing, so a time set on a stopped state
        /// does not read back, unlike Unity, which keeps it.
        /// </summary>
        public float time
        {
            get { return m_playing ? (Time.time - m_startTime) * speed : 0f; }
            set { m_startTime = Time.time - (speed == 0f ? 0f : value / speed); }
        }
        public float normalizedTime
        {
            get { return length > 0f ? time / length : 0f; }
            set { time = value * length; }
        }
        internal bool Playing
        {
            get
            {
                if (!m_playing) return false;
                var wm = wrapMode != WrapMode.Default ? wrapMode : m_owner.wrapMode;
                if (wm == WrapMode.Loop || wm == WrapMode.PingPong || wm == WrapMode.ClampForever) return true;
                if (Time.frameCount == m_startFrame || speed == 0f) return true;
                if (time < length) return true;
                m_playing = false;
                return false;
            }
        }
    }

    public sealed class Animation : Behaviour, IEnumerable
    {
        readonly List<AnimationState> m_states = new List<AnimationState>();
        AnimationClip m_clip;

        // The default clip; a placeholder's is a blank clip named after the object.
        public AnimationClip clip
        {
            get
            {
                if (m_clip == null && gameObject.m_placeholder) m_clip = State(name).clip;
                return m_clip;
            }
            set { m_clip = value; }
        }
        public WrapMode wrapMode { get; set; }
        public bool isPlaying { get { return m_states.Any(s => s.Playing); } }

        public AnimationState this[string name] { get { return State(name); } }

        AnimationState State(string name)
        {
            var s = m_states.FirstOrDefault(x => x.name == name);
            if (s == null && gameObject.m_placeholder)
            {
                s = new AnimationState { m_owner = this, clip = new AnimationClip { name = name }, name = name };
                m_states.Add(s);
            }
            return s;
        }

        public AnimationClip GetClip(string name) { return State(name)?.clip; }

        public bool Play() { var c = clip; return c != null && Play(c.name); }
        public bool Play(string animation)
        {
            var s = State(animation);
            if (s == null) { Debug.LogWarning("The animation state " + animation + " could not be played because it couldn't be found!"); return false; }
            foreach (var o in m_states) o.m_playing = false;
            s.m_playing = true;
            s.m_startTime = Time.time;
            s.m_startFrame = Time.frameCount;
            return true;
        }
        public bool IsPlaying(string name) { var s = m_states.FirstOrDefault(x => x.name == name); return s != null && s.Playing; }
        public void Stop() { foreach (var s in m_states) s.m_playing = false; }
        public void Stop(string name) { var s = m_states.FirstOrDefault(x => x.name == name); if (s != null) s.m_playing = false; }
        /// <summary>
        /// Empty here; Unity's Sample applies the current state times to the object's pose at once.
        /// </summary>
        public void Sample() { }

        public IEnumerator GetEnumerator() { return m_states.ToArray().GetEnumerator(); }
    }

    public struct AnimatorStateInfo
    {
        internal float m_length;
        public float length { get { return m_length; } }
    }

    // Animator controllers are art: the state read back has length 0.
    public class Animator : Behaviour
    {
        public float speed { get; set; } = 1f;
        public AnimatorUpdateMode updateMode { get; set; }
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo(); }
        /// <summary>
        /// Does nothing here; Unity's Animator.Play switches the controller to that state.
        /// </summary>
        public void Play(int stateNameHash) { }
    }
}
