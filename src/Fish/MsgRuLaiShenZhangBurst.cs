/*
 * Reads which seat and weapon struck, and the gold each killed fish gave, keyed by fish id.
 */
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace Fish
{
    /// <summary>
    /// The Buddha palm's strike kills: {"result": {"seatId", "weaponId", "fishes": {"fishId":
    /// gold}}}.
    /// </summary>
    public class MsgRuLaiShenZhangBurst : MsgBase
    {
        public int seatId;
        public int weaponId;
        public Dictionary<int, long> fishes = new Dictionary<int, long>();

        public MsgRuLaiShenZhangBurst(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            seatId = Int(result, "seatId");
            weaponId = Int(result, "weaponId");
            foreach (var fish in (JObject)result["fishes"])
            {
                // int.Parse throws on a non-numeric key, and "07" and "7" collide on fish 7, with
                // the later one winning.
                fishes[int.Parse(fish.Key)] = (long)fish.Value;
            }
        }
    }
}
