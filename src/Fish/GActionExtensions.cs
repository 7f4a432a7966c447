/*
 * Extension methods that let any GameObject or Component start or stop GActions through
 * GActionRunner; the Component overloads act on the component's GameObject, so actions belong to
 * the whole object.
 */
using UnityEngine;

namespace Fish
{
    public static class GActionExtensions
    {
        public static void RunAction(this GameObject go, GAction action)
        {
            GActionRunner.Run(go, action);
        }

        public static void RunAction(this Component component, GAction action)
        {
            GActionRunner.Run(component.gameObject, action);
        }

        /// <summary>
        /// This drops every action running on the component's GameObject, including any started
        /// from another component of it.
        /// </summary>
        public static void StopAllActions(this Component component)
        {
            GActionRunner.StopAll(component.gameObject);
        }

        public static void StopAllActions(this GameObject go)
        {
            GActionRunner.StopAll(go);
        }
    }
}
