// Stand-in for the Unity engine (UnityEngine): MonoBehaviour, its Invoke and coroutine API.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    // Message methods (Awake, OnEnable, Start, Update, ...) are found by reflection and called by PlayerLoop.
    public class MonoBehaviour : Behaviour
    {
        internal bool m_Awoken;
        internal bool m_EnableSent; // OnEnable was called and OnDisable is still due
        internal bool m_Started;
        internal readonly List<Coroutine> m_Coroutines = new List<Coroutine>();

        // As in Unity, invokes also run while the behaviour is disabled or its object inactive;
        // only cancelling or destroying stops them.
        public void Invoke(string methodName, float time)
        {
            PlayerLoop.AddInvoke(this, methodName, time, -1f);
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            if (repeatRate <= 0.00001f)
            {
                Debug.LogError("Invoke repeat rate has to be larger than 0.00001F");
                return;
            }
            PlayerLoop.AddInvoke(this, methodName, time, repeatRate);
        }

        public void CancelInvoke()
        {
            PlayerLoop.CancelInvokes(this, null);
        }

        public void CancelInvoke(string methodName)
        {
            PlayerLoop.CancelInvokes(this, methodName ?? "");
        }

        public bool IsInvoking()
        {
            return PlayerLoop.IsInvoking(this, null);
        }

        public bool IsInvoking(string methodName)
        {
            return PlayerLoop.IsInvoking(this, methodName ?? "");
        }

        // Runs the routine at once up to its first yield. Coroutines go on while the behaviour is
        // disabled (as in Unity) and stop when its object is deactivated or destroyed.
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return PlayerLoop.StartCoroutine(this, routine);
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null && routine.m_Owner == this)
            {
                PlayerLoop.StopCoroutine(routine);
            }
        }

        public void StopCoroutine(IEnumerator routine)
        {
            foreach (Coroutine c in m_Coroutines.ToArray())
            {
                if (c.m_Routine == routine)
                {
                    PlayerLoop.StopCoroutine(c);
                }
            }
        }

        public void StopAllCoroutines()
        {
            PlayerLoop.StopCoroutines(this);
        }
    }
}
