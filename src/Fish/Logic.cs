namespace Fish
{
    /// <summary>
    /// Entering rooms. Room 0 lets the server choose the room (quick start).
    /// </summary>
    public class Logic
    {
        /// <summary>
        /// The room last asked for.
        /// </summary>
        public static int enterRoomId;

        /// <summary>
        /// Asks the server to seat the player in a fishing room; reconnect marks a return to the
        /// room the player was in.
        /// </summary>
        public static void EnterRoom(int roomId = 0, bool reconnect = false)
        {
            enterRoomId = roomId;
            NetSender.SendFishMsg("game", "enter_room", "roomId", roomId, "reconnect", reconnect);
        }

        /// <summary>
        /// The same for a mini-game's room.
        /// </summary>
        public static void EnterGameRoom(int roomId = 0, bool reconnect = false)
        {
            enterRoomId = roomId;
            NetSender.SendFishMsg("game", "enter_game_room", "roomId", roomId, "reconnect", reconnect);
        }

        /// <summary>
        /// Firing needs a seat in a room.
        /// </summary>
        public static bool CanFire()
        {
            return Game.roomId > 0;
        }
    }
}
