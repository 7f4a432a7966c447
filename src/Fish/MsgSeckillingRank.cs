/*
 * Reads two independent lists in the order sent: the ranked heroes and the reward for each rank.
 * Each row's rank comes from the row itself, not from its position.
 */
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace Fish
{
    /// <summary>
    /// The boss raid's hero board: {"result": {"heros": [{"rank", "userName", "score"}], "rewards":
    /// [{"rank", "itemId", "count"}]}}.
    /// </summary>
    public class MsgSeckillingRank : MsgBase
    {
        public class RankDataClass
        {
            public int rank;
            public string userName;
            public int score;
        }

        public class RankRewardClass
        {
            public int rank;
            public int itemId;
            public int count;
        }

        public List<RankDataClass> heros = new List<RankDataClass>();
        public List<RankRewardClass> rewards = new List<RankRewardClass>();

        public MsgSeckillingRank(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            // heros and rewards must both be arrays of objects; a missing one gives null, and the
            // foreach throws.
            foreach (JObject o in (JArray)result["heros"])
            {
                heros.Add(new RankDataClass() { rank = Int(o, "rank"), userName = String(o, "userName"), score = Int(o, "score") });
            }
            foreach (JObject o in (JArray)result["rewards"])
            {
                rewards.Add(new RankRewardClass() { rank = Int(o, "rank"), itemId = Int(o, "itemId"), count = Int(o, "count") });
            }
        }
    }
}
