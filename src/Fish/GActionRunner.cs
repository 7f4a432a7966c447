using System.Collections.Generic;
using UnityEngine;

namespace Fish
{
    /// <summary>
    /// Advances the actions run on its GameObject each frame.
    /// </summary>
    public class GActionRunner : MonoBehaviour
    {
        private List<GAction> actions = new List<GAction>();

        public void Run(GAction action)
        {
            action.Start(gameObject);
            actions.Add(action);
        }

        public void StopAll()
        {
            actions.Clear();
        }

        void Update()
        {
            foreach (GAction action in actions.ToArray())
            {
                if (action.Step(gameObject, Time.deltaTime))
                {
                    actions.Remove(action);
                }
            }
        }
    }
}
