using UnityEngine;

namespace Fish
{
    /// <summary>
    /// Helpers shared by C# and the Lua scripts.
    /// </summary>
    public class LuaUtils : MonoBehaviour
    {
        private const int UILayer = 5;

        /// <summary>
        /// Removes, at once, the components of the object whose type has that name.
        /// </summary>
        public static void RemoveComponent(GameObject go, string typeName)
        {
            foreach (Component component in go.GetComponents<Component>())
            {
                if (component.GetType().Name == typeName)
                {
                    DestroyImmediate(component);
                }
            }
        }

        /// <summary>
        /// Makes a 3D node part of the UI: on the UI layer (with its children when children is
        /// set), drawn in the UI's order through a SortingNode, and, with scaleToUI, scaled from
        /// view units to UI units.
        /// </summary>
        public static void Convert2UINode(GameObject go, bool scaleToUI = false, bool uiLayer = true, bool sorting = true, bool children = true)
        {
            if (scaleToUI)
            {
                go.transform.localScale *= Position.uiHeight / Position.viewHeight;
            }
            if (uiLayer)
            {
                SetLayer(go.transform, children);
            }
            if (sorting && go.GetComponent<SortingNode>() == null)
            {
                go.AddComponent<SortingNode>();
            }
        }

        private static void SetLayer(Transform node, bool children)
        {
            node.gameObject.layer = UILayer;
            if (children)
            {
                foreach (Transform child in node)
                {
                    SetLayer(child, true);
                }
            }
        }

        /// <summary>
        /// Raises an event for the Lua scripts, which listen on the EventCenter.
        /// </summary>
        public static void TriggerEvent(string name, params object[] args)
        {
            EventCenter.Trigger(name, args);
        }
    }
}
