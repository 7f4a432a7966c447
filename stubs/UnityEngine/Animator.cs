// Stand-in for the Unity engine (UnityEngine): the Animator, as a player of state names. It draws
// nothing; it holds and reports which state plays, from which point, and its parameters.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        private readonly Dictionary<string, int> m_Integers = new Dictionary<string, int>();
        private float m_NormalizedTime;

        // Not a Unity API: the state last started by Play or CrossFade (null before any).
        public string lastPlayed { get; private set; }

        // The playback speed, 1 by default (0 holds the animation still).
        public float speed { get; set; } = 1f;

        public void Play(string stateName)
        {
            Play(stateName, -1, 0f);
        }

        public void Play(string stateName, int layer)
        {
            Play(stateName, layer, 0f);
        }

        // normalizedTime: the point of the state to start from, 0 (its start) to 1 (its end).
        public void Play(string stateName, int layer, float normalizedTime)
        {
            lastPlayed = stateName;
            m_NormalizedTime = normalizedTime;
        }

        public void CrossFade(string stateName, float normalizedTransitionDuration)
        {
            Play(stateName, -1, 0f);
        }

        public void SetInteger(string name, int value)
        {
            m_Integers[name] = value;
        }

        public int GetInteger(string name)
        {
            int value;
            m_Integers.TryGetValue(name, out value);
            return value;
        }

        // The state playing, as it started (states have no length here, so they do not advance).
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo(lastPlayed, m_NormalizedTime);
        }
    }

    public struct AnimatorStateInfo
    {
        private readonly string m_Name;

        internal AnimatorStateInfo(string name, float normalizedTime)
        {
            m_Name = name;
            this.normalizedTime = normalizedTime;
        }

        public float normalizedTime { get; }

        public bool IsName(string name)
        {
            return name != null && name == m_Name;
        }
    }
}
