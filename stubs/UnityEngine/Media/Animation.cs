// Stand-in for UnityEngine.Animator, Animation, AnimationState, AnimationClip and AnimationEvent:
// they hold parameters, clips and the state last played; nothing is animated.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        // A copy starts with none set, as the engine's copy starts from its controller's defaults.
        [NonSerialized] readonly Dictionary<string, object> m_Parameters = new Dictionary<string, object>();

        // The state last started with Play.
        [NonSerialized] string m_State;

        public void Play(string stateName) { Play(stateName, -1, float.NegativeInfinity); }

        public void Play(string stateName, int layer) { Play(stateName, layer, float.NegativeInfinity); }

        public void Play(string stateName, int layer, float normalizedTime) { m_State = stateName; }

        public void SetBool(string name, bool value) { m_Parameters[name] = value; }

        public bool GetBool(string name)
        {
            object v;
            return m_Parameters.TryGetValue(name, out v) && v is bool && (bool)v;
        }

        public void SetFloat(string name, float value) { m_Parameters[name] = value; }

        public float GetFloat(string name)
        {
            object v;
            return m_Parameters.TryGetValue(name, out v) && v is float ? (float)v : 0f;
        }

        // A trigger stays set until a transition would consume it; none runs here.
        public void SetTrigger(string name) { m_Parameters[name] = true; }

        // Back to the start: parameters and state cleared.
        public void Rebind()
        {
            m_Parameters.Clear();
            m_State = null;
        }
    }

    public class AnimationEvent
    {
        public float time { get; set; }
        public string functionName { get; set; }
        public float floatParameter { get; set; }
    }

    public class AnimationClip : Object
    {
        readonly List<AnimationEvent> m_Events = new List<AnimationEvent>();

        public float length { get; set; }

        public void AddEvent(AnimationEvent evt) { m_Events.Add(evt); }
    }

    [Serializable]
    public class AnimationState
    {
        public AnimationClip clip { get; internal set; }
        public string name { get; internal set; }
        public float speed { get; set; } = 1f;
        public float time { get; set; }
        public float length { get { return clip != null ? clip.length : 0f; } }
    }

    public class Animation : Behaviour
    {
        readonly List<AnimationState> m_States = new List<AnimationState>();

        // The default clip, played by Play().
        public AnimationClip clip { get; set; }

        // The state last started with Play.
        [NonSerialized] AnimationState playing;

        public void AddClip(AnimationClip clip, string newName)
        {
            AnimationState state = this[newName];
            if (state == null) m_States.Add(state = new AnimationState { name = newName });
            state.clip = clip;
        }

        // The state of that clip name; null when the clip isn't on this component.
        public AnimationState this[string name]
        {
            get
            {
                foreach (AnimationState s in m_States)
                    if (s.name == name) return s;
                return null;
            }
        }

        public bool Play()
        {
            if (clip == null) return false;
            if (this[clip.name] == null) AddClip(clip, clip.name);
            return Play(clip.name);
        }

        public bool Play(string animation)
        {
            AnimationState state = this[animation];
            if (state == null) return false;
            playing = state;
            return true;
        }
    }
}
