using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace Fish
{
    /// <summary>
    /// The answer to a boss round's blast (boss_explode): {"result": {"fishId", "seatId", "gain",
    /// "fishes": {"fishId": [{"itemId", "count"}]}}}, the round's gain and what each fish it
    /// killed gave.
    /// </summary>
    public class MsgBossRound : MsgBase
    {
        public int fishId;
        public int seatId;
        public long gain;
        public Dictionary<int, List<MsgCommonItem>> fishes = new Dictionary<int, List<MsgCommonItem>>();

        public MsgBossRound(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            fishId = Int(result, "fishId");
            seatId = Int(result, "seatId");
            gain = Long(result, "gain");
            foreach (var fish in (JObject)result["fishes"])
            {
                List<MsgCommonItem> items = new List<MsgCommonItem>();
                foreach (JObject o in (JArray)fish.Value)
                {
                    items.Add(new MsgCommonItem() { itemId = Int(o, "itemId"), itemCount = Long(o, "count") });
                }
                fishes[int.Parse(fish.Key)] = items;
            }
        }
    }
}
