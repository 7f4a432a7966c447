// Stand-in for the Unity engine (UnityEngine.Events): UnityAction and UnityEvent with runtime listeners.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    // Only runtime listeners (AddListener): there is no inspector here, so no persistent calls.
    // Instantiate gives the copy a fresh, empty event, as Unity does not serialize runtime listeners.
    public abstract class UnityEventBase
    {
        public abstract void RemoveAllListeners();
    }

    public class UnityEvent : UnityEventBase
    {
        private readonly List<UnityAction> m_Calls = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            if (call != null)
            {
                m_Calls.Add(call);
            }
        }

        // Removes every registration of that listener (same target and method).
        public void RemoveListener(UnityAction call)
        {
            m_Calls.RemoveAll(c => c.Equals(call));
        }

        public override void RemoveAllListeners()
        {
            m_Calls.Clear();
        }

        // Calls the listeners registered when it starts, in order; an exception goes to the caller.
        public void Invoke()
        {
            foreach (UnityAction call in m_Calls.ToArray())
            {
                call();
            }
        }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        private readonly List<UnityAction<T0>> m_Calls = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call)
        {
            if (call != null)
            {
                m_Calls.Add(call);
            }
        }

        public void RemoveListener(UnityAction<T0> call)
        {
            m_Calls.RemoveAll(c => c.Equals(call));
        }

        public override void RemoveAllListeners()
        {
            m_Calls.Clear();
        }

        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> call in m_Calls.ToArray())
            {
                call(arg0);
            }
        }
    }
}
