namespace Fish
{
    /// <summary>
    /// The current room session.
    /// </summary>
    public static class Game
    {
        /// <summary>
        /// 0 outside a room; the first five digits of a room's id name its kind.
        /// </summary>
        public static int roomId;
        /// <summary>
        /// The local player's seat in the room.
        /// </summary>
        public static int seatId;
        /// <summary>
        /// The local player is in a room, playing.
        /// </summary>
        public static bool playing;
        public static GamePlayers players = new GamePlayers();
        /// <summary>
        /// Whether the hostess voice plays on rewards.
        /// </summary>
        public static bool isLzlAudioOpen = true;
    }
}
