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
    }
}
