using UnityEngine;

namespace Fish
{
    /// <summary>
    /// A live fish of the room: what the server said of it, and its view.
    /// </summary>
    public class FishNode
    {
        public int fishId;
        public int fishResId;
        public int pathId;
        /// <summary>
        /// When the fish entered its path (server seconds), and the seconds it has spent frozen.
        /// </summary>
        public double enterTime;
        public double frozenTime;
        /// <summary>
        /// Where it swims, in the server's design space.
        /// </summary>
        public Vector2 pos;
        public FishView view;
        /// <summary>
        /// The seconds left on its path; it leaves the screen at 0.
        /// </summary>
        public float leftTime;
    }
}
