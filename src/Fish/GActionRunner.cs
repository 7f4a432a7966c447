using System.Collections.Generic;
using UnityEngine;

namespace Fish
{
    /// <summary>
    /// Advances every running action each frame, whether or not its target is active (so Show
    /// can bring a hidden one back); an action whose target is destroyed is dropped.
    /// </summary>
    public class GActionRunner : MonoBehaviour
    {
        private class Running
        {
            public GameObject target;
            public GAction action;
        }

        private static GActionRunner inst;
        private List<Running> running = new List<Running>();

        private static GActionRunner Inst
        {
            get
            {
                if (inst == null)
                {
                    GameObject go = new GameObject("GActionRunner");
                    DontDestroyOnLoad(go);
                    inst = go.AddComponent<GActionRunner>();
                }
                return inst;
            }
        }

        public static void Run(GameObject target, GAction action)
        {
            action.Start(target);
            Inst.running.Add(new Running() { target = target, action = action });
        }

        public static void StopAll(GameObject target)
        {
            if (inst != null)
            {
                inst.running.RemoveAll(r => r.target == target);
            }
        }

        void Update()
        {
            foreach (Running r in running.ToArray())
            {
                if (r.target == null || r.action.Step(r.target, Time.deltaTime))
                {
                    running.Remove(r);
                }
            }
        }
    }
}
