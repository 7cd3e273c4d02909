// Stand-in for Unity's engine API: Animation, AnimationState, AnimationClip and Animator. No pose is computed: a clip
// "plays" for its length in game time and code reads back what is playing, times and lengths. Clips are art: a
// placeholder's Animation gives a blank clip (length 0) for any name asked for.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }
    public enum PlayMode { StopSameLayer = 0, StopAll = 4 }
    public enum AnimatorUpdateMode { Normal = 0, AnimatePhysics = 1, UnscaledTime = 2 }

    public sealed class AnimationClip : Object
    {
        public float length { get; set; }
        public float frameRate { get; set; } = 30f;
        public WrapMode wrapMode { get; set; }
        public bool legacy { get; set; } = true;
    }

    public sealed class AnimationState
    {
        internal Animation m_owner;
        internal float m_startTime;
        internal int m_startFrame;
        internal bool m_playing;
        public AnimationClip clip { get; internal set; }
        public string name { get; set; }
        public float speed { get; set; } = 1f;
        public float weight { get; set; } = 1f;
        public bool enabled { get; set; }
        public WrapMode wrapMode { get; set; }
        public float length { get { return clip != null ? clip.length : 0f; } }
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

        public AnimationClip clip { get { return m_clip ?? (gameObject.m_placeholder ? (m_clip = new AnimationClip { name = name }) : null); } set { m_clip = value; if (value != null) AddClip(value, value.name); } }
        public WrapMode wrapMode { get; set; }
        public bool playAutomatically { get; set; } = true;
        public bool isPlaying { get { return m_states.Any(s => s.Playing); } }

        public AnimationState this[string name] { get { return State(name); } }

        AnimationState State(string name)
        {
            var s = m_states.FirstOrDefault(x => x.name == name);
            if (s == null && gameObject.m_placeholder) s = AddState(new AnimationClip { name = name }, name);
            return s;
        }
        AnimationState AddState(AnimationClip c, string name)
        {
            var s = new AnimationState { m_owner = this, clip = c, name = name };
            m_states.Add(s);
            return s;
        }

        public void AddClip(AnimationClip c, string newName)
        {
            m_states.RemoveAll(s => s.name == newName);
            AddState(c, newName);
        }
        public void RemoveClip(string clipName) { m_states.RemoveAll(s => s.name == clipName); }
        public AnimationClip GetClip(string name) { return State(name)?.clip; }
        public int GetClipCount() { return m_states.Count; }

        public bool Play() { var c = clip; return c != null && Play(c.name); }
        public bool Play(PlayMode mode) { return Play(); }
        public bool Play(string animation) { return Play(animation, PlayMode.StopSameLayer); }
        public bool Play(string animation, PlayMode mode)
        {
            var s = State(animation);
            if (s == null) { Debug.LogWarning("The animation state " + animation + " could not be played because it couldn't be found!"); return false; }
            foreach (var o in m_states) o.m_playing = false;
            s.m_playing = true;
            s.enabled = true;
            s.m_startTime = Time.time;
            s.m_startFrame = Time.frameCount;
            return true;
        }
        public AnimationState PlayQueued(string animation) { Play(animation); return State(animation); }
        public void CrossFade(string animation) { Play(animation); }
        public void CrossFade(string animation, float fadeLength) { Play(animation); }
        public bool IsPlaying(string name) { var s = m_states.FirstOrDefault(x => x.name == name); return s != null && s.Playing; }
        public void Stop() { foreach (var s in m_states) { s.m_playing = false; s.enabled = false; } }
        public void Stop(string name) { var s = m_states.FirstOrDefault(x => x.name == name); if (s != null) { s.m_playing = false; s.enabled = false; } }
        public void Rewind() { foreach (var s in m_states) s.time = 0f; }
        public void Sample() { }

        public IEnumerator GetEnumerator() { return m_states.ToArray().GetEnumerator(); }
    }

    public struct AnimatorStateInfo
    {
        internal float m_length, m_normalizedTime;
        internal int m_hash;
        public float length { get { return m_length; } }
        public float normalizedTime { get { return m_normalizedTime; } }
        public int fullPathHash { get { return m_hash; } }
        public bool IsName(string name) { return name != null && name.GetHashCode() == m_hash; }
    }

    // Animator controllers are art; the state read back is the parameters set and a state of length 0.
    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> m_params = new Dictionary<string, object>();
        string m_state = "";
        float m_stateStart;

        public float speed { get; set; } = 1f;
        public AnimatorUpdateMode updateMode { get; set; }
        public bool applyRootMotion { get; set; }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo { m_length = 0f, m_normalizedTime = Time.time - m_stateStart > 0f ? 1f : 0f, m_hash = m_state.GetHashCode() };
        }
        public void Play(string stateName) { Play(stateName, -1, 0f); }
        public void Play(int stateNameHash) { Play(stateNameHash.ToString(), -1, 0f); }
        public void Play(string stateName, int layer) { Play(stateName, layer, 0f); }
        public void Play(string stateName, int layer, float normalizedTime) { m_state = stateName ?? ""; m_stateStart = Time.time; }
        public void SetTrigger(string name) { m_params[name] = true; }
        public void ResetTrigger(string name) { m_params.Remove(name); }
        public void SetBool(string name, bool value) { m_params[name] = value; }
        public bool GetBool(string name) { object v; return m_params.TryGetValue(name, out v) && v is bool b && b; }
        public void SetInteger(string name, int value) { m_params[name] = value; }
        public int GetInteger(string name) { object v; return m_params.TryGetValue(name, out v) && v is int i ? i : 0; }
        public void SetFloat(string name, float value) { m_params[name] = value; }
        public float GetFloat(string name) { object v; return m_params.TryGetValue(name, out v) && v is float f ? f : 0f; }
        public void Rebind() { m_params.Clear(); m_state = ""; }
    }
}
