// Stand-in for the Unity engine (UnityEngine): Coroutine and the yield instructions.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    // A running coroutine; PlayerLoop steps it. Nested IEnumerators run on its stack.
    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour m_Owner;
        internal readonly IEnumerator m_Routine;
        internal readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
        internal object m_Wait;             // what it waits for: null = next frame
        internal double m_ResumeAt;         // game time, for WaitForSeconds
        internal int m_LastStepFrame = -1;  // stepped at most once per frame
        internal bool m_Finished;           // ran to its end or was stopped
        internal readonly List<Coroutine> m_Waiters = new List<Coroutine>();

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            m_Owner = owner;
            m_Routine = routine;
            m_Stack.Push(routine);
        }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_Seconds;

        public WaitForSeconds(float seconds)
        {
            m_Seconds = seconds;
        }
    }

    // Treated like null: resumes on the next frame.
    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }
}
