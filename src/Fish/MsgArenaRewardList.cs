using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace Fish
{
    /// <summary>
    /// The rewards of the arena's ranks: {"result": {"rewards": [{"rank", "itemId", "count"}]}};
    /// ranks[i] is the rank of rewards[i].
    /// </summary>
    public class MsgArenaRewardList : MsgBase
    {
        public List<MsgCommonItem> rewards = new List<MsgCommonItem>();
        public List<int> ranks = new List<int>();

        public MsgArenaRewardList(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            foreach (JObject o in (JArray)result["rewards"])
            {
                ranks.Add(Int(o, "rank"));
                rewards.Add(new MsgCommonItem() { itemId = Int(o, "itemId"), itemCount = Long(o, "count") });
            }
        }
    }
}
