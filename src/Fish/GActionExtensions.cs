using UnityEngine;

namespace Fish
{
    public static class GActionExtensions
    {
        public static void RunAction(this GameObject go, GAction action)
        {
            GActionRunner runner = go.GetComponent<GActionRunner>();
            if (runner == null)
            {
                runner = go.AddComponent<GActionRunner>();
            }
            runner.Run(action);
        }

        public static void StopAllActions(this GameObject go)
        {
            GActionRunner runner = go.GetComponent<GActionRunner>();
            if (runner != null)
            {
                runner.StopAll();
            }
        }
    }
}
