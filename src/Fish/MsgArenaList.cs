/*
 * Reads the arena lobby's room list into rooms, one entry per array element in order.
 * MsgDispatcher stores the list in Arena.inst.matchList.
 */
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace Fish
{
    /// <summary>
    /// The arena rooms open: {"result": {"rooms": [{"roomId", "competitionId"}]}}.
    /// </summary>
    public class MsgArenaList : MsgBase
    {
        public class Rooms
        {
            public int roomId;
            public int competitionId;
        }

        public List<Rooms> rooms = new List<Rooms>();

        public MsgArenaList(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            // An absent or null roomId or competitionId reads as 0. A missing rooms array throws,
            // and Dispatch logs the line and drops it.
            foreach (JObject o in (JArray)result["rooms"])
            {
                rooms.Add(new Rooms() { roomId = Int(o, "roomId"), competitionId = Int(o, "competitionId") });
            }
        }
    }
}
