namespace Fish
{
    /// <summary>
    /// The local player's wing state.
    /// </summary>
    public class Wing
    {
        public static Wing inst = new Wing();

        /// <summary>
        /// The worn wing's id, 0 when none is worn.
        /// </summary>
        public int dressedWingId;
        /// <summary>
        /// The worn wing raises fury one tier.
        /// </summary>
        public bool furyUp;
        /// <summary>
        /// The worn wing's skill locks on fish by itself, so the player never locks by hand.
        /// </summary>
        public bool autoLock;
        /// <summary>
        /// The worn wing's skill makes a freeze last 13 s instead of 10.
        /// </summary>
        public bool prolong;
    }
}
