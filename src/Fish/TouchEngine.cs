/*
 * Routes the left mouse button, read once per frame in Update, to listeners registered with Add.
 * On a press, listeners are asked newest first whether they take the touch, and those that do are
 * gathered in touched until one that swallows. Holds and the release go only to those takers, and
 * the release empties the set; Remove drops a listener from both lists.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Fish
{
    /// <summary>
    /// Hands the pointer (Input's left button) to the touch listeners each frame, the newest first.
    /// </summary>
    public static class TouchEngine
    {
        private static List<TouchListener> listeners = new List<TouchListener>();
        private static List<TouchListener> touched = new List<TouchListener>();

        public static void Add(TouchListener listener)
        {
            listeners.Add(listener);
        }

        /// <summary>
        /// The listener gets nothing more, even a touch it holds; null is allowed.
        /// </summary>
        public static void Remove(TouchListener listener)
        {
            listeners.Remove(listener);
            touched.Remove(listener);
        }

        public static void Update()
        {
            Vector2 ptUI = Position.Screen2UI(Input.mousePosition);
            if (Input.GetMouseButtonDown(0))
            {
                touched.Clear();
                // Counting down from the end asks the newest listener first; a swallowing taker
                // stops the older ones from being asked.
                for (int i = listeners.Count - 1; i >= 0; i--)
                {
                    if (listeners[i].Begin(ptUI))
                    {
                        touched.Add(listeners[i]);
                        if (listeners[i].swallow)
                        {
                            break;
                        }
                    }
                }
            }
            else if (Input.GetMouseButton(0))
            {
                // A copy, so a callback that calls Remove does not change the list being iterated.
                foreach (TouchListener listener in touched.ToArray())
                {
                    listener.Move(ptUI);
                }
            }
            else if (Input.GetMouseButtonUp(0))
            {
                foreach (TouchListener listener in touched.ToArray())
                {
                    listener.End(ptUI);
                }
                touched.Clear();
            }
        }
    }
}
