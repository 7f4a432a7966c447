using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in and the game's state are static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Fish.Tests
{
    /// <summary>
    /// Starts the program as the host does: the boot object, then one frame.
    /// </summary>
    public static class Boot
    {
        public static void Start()
        {
            PlayerLoop.Reset();
            new GameObject("Framework4Unity").AddComponent<Framework4Unity>();
            PlayerLoop.RunFrame();
        }

        /// <summary>
        /// A server message line in, through the dispatcher (single quotes stand for double).
        /// </summary>
        public static void Dispatch(string json)
        {
            MsgDispatcher.Dispatch(json.Replace('\'', '"'));
        }

        /// <summary>
        /// The first open window with that script.
        /// </summary>
        public static T Window<T>() where T : Component
        {
            return UI.canvas.GetComponentInChildren<T>();
        }

        /// <summary>
        /// The newest message box.
        /// </summary>
        public static MessageBox LastBox()
        {
            return UI.canvas.GetComponentsInChildren<MessageBox>().Last();
        }
    }
}
