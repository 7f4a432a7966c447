using System.Collections.Generic;

namespace Fish
{
    /// <summary>
    /// The players seated in the room, by seat.
    /// </summary>
    public class GamePlayers
    {
        private Dictionary<int, PlayerInfo> bySeat = new Dictionary<int, PlayerInfo>();

        /// <summary>
        /// The local player.
        /// </summary>
        public PlayerInfo me
        {
            get { return Get(Game.seatId); }
        }

        /// <summary>
        /// The player on the seat, or null for an empty seat.
        /// </summary>
        public PlayerInfo Get(int seatId)
        {
            PlayerInfo player;
            bySeat.TryGetValue(seatId, out player);
            return player;
        }

        public void Add(PlayerInfo player)
        {
            bySeat[player.seatId] = player;
        }
    }
}
