using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace Fish
{
    /// <summary>
    /// The player is seated: {"result": {"roomId", "seatId", "arena", "time", "cannons": [cannonId, ...],
    /// "players": [player, ...], "fishes": [fish, ...]}}: the room's clock in seconds, the cannons
    /// open in it, a player as MsgPlayerJoin reads it and the fishes as MsgFishAdd does.
    /// </summary>
    public class MsgEnterRoom : MsgBase
    {
        public int roomId;
        public int seatId;
        public bool arena;
        public double time;
        public List<int> cannons = new List<int>();
        public List<PlayerInfo> players = new List<PlayerInfo>();
        public List<FishNode> fishes;

        public MsgEnterRoom(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            roomId = Int(result, "roomId");
            seatId = Int(result, "seatId");
            arena = Bool(result, "arena");
            time = Double(result, "time");
            foreach (JToken cannon in (JArray)result["cannons"])
            {
                cannons.Add((int)cannon);
            }
            foreach (JObject player in (JArray)result["players"])
            {
                players.Add(MsgPlayerJoin.Read(player));
            }
            fishes = new MsgFishAdd(obj).fishes;
        }
    }
}
