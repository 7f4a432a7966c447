using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace Fish
{
    /// <summary>
    /// Fish come in: {"result": {"fishes": [{"fishId", "fishResId", "pathId", "enterTime",
    /// "frozenTime", "x", "y"}]}}. enterTime is on the room's clock (seconds); x and y are in the design space.
    /// </summary>
    public class MsgFishAdd : MsgBase
    {
        public List<FishNode> fishes = new List<FishNode>();

        public MsgFishAdd(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            foreach (JObject o in (JArray)result["fishes"])
            {
                FishNode fish = new FishNode();
                fish.fishId = Int(o, "fishId");
                fish.fishResId = Int(o, "fishResId");
                fish.pathId = Int(o, "pathId");
                fish.enterTime = Double(o, "enterTime");
                fish.frozenTime = Double(o, "frozenTime");
                fish.pos = new Vector2(Float(o, "x"), Float(o, "y"));
                fishes.Add(fish);
            }
        }
    }
}
