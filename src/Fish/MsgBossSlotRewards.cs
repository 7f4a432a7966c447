/*
 * Two message types turn a boss slot draw reply into rewards keyed by item id. Each reads userId,
 * gameId and code from the "result" object, then walks the reward array inside "res". Each reward
 * name is mapped to an integer key, and isArtifact is set when any key falls in a fixed set of
 * five ids. The single-draw type stores rewards in a dictionary, while the ten-draw type keeps
 * parallel id and count lists so repeated ids survive.
 */
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using System;

namespace Fish
{
    public class MsgGetBossSlotRewards : MsgBase
    {
        public int userId;
        public int gameId;
        public int code;
        public GetBossSlotRewardsRes res = new GetBossSlotRewardsRes();
        public Dictionary<int, int> rewards = new Dictionary<int, int>();
        public bool isArtifact;
        /// <summary>
        /// The JSON must contain result.res.reward as an array; a missing res node or reward array
        /// makes GetValue or Count run on null and throw.
        /// </summary>
        public MsgGetBossSlotRewards(JObject obj)
        {
            var result = (JObject)obj.GetValue("result");
            userId = this.Int(result, "userId", 0);
            gameId = this.Int(result, "gameId", 0);
            code = this.Int(result, "code", 0);
            JObject resNode = (JObject)result.GetValue("res");
            res.leftTimes =this.Int(resNode, "leftTimes",0);
            res.rewardId = this.Int(resNode, "rewardId",0);
            var rewardArr = (JArray)resNode.GetValue("reward");
            for (int i = 0; i < rewardArr.Count; i++)
            {
                JObject rewardNode = (JObject)rewardArr[i];
                int count = this.Int(rewardNode, "count",0);
                // "user:chip" maps to key 101 and "user:diamond" to 102; every other name must
                // carry ":1" before its id digits.
                int key=0;
                if(this.String(rewardNode, "name", "").Equals("user:chip"))
                {
                    key = 101;
                }
                else if(this.String(rewardNode, "name", "").Equals("user:diamond"))
                {
                    key = 102;
                }
                else
                {
                    // Splitting on ":1" drops the separator together with the first digit of the
                    // id, so "item:13179" gives ["item", "3179"] and key 3179. A name without ":1"
                    // yields one piece, so splits[1] throws; non-numeric text after it makes
                    // int.Parse throw.
                    string[] splits=this.String(rewardNode, "name", "").Split(new string[] { ":1" }, StringSplitOptions.None);
                    key = int.Parse(splits[1]);
                    //神器
                    if (key ==3179 || key == 3180 || key == 3181 || key ==3182 || key == 3183) {
                        // Once any reward key is in 3179–3183 the flag stays true; later rewards
                        // never clear it.
                        isArtifact = true;
                    }
                }
                // Dictionary.Add throws ArgumentException if two rewards give the same key, so a
                // repeated item aborts parsing.
                rewards.Add(key,count);
            }
        }
        public class GetBossSlotRewardsRes
        {
            public int leftTimes;
            public int rewardId;
        }
    }
    /// <summary>
    /// Parses a ten-draw reply: it reads the array under "rewards" (plural), has no rewardId, and
    /// keeps ids and counts in two lists so the same item can appear several times.
    /// </summary>
    public class MsgGetBossSlotTenRewards : MsgBase
    {
        public int userId;
        public int gameId;
        public int code;
        public int leftTimes;
        public bool isArtifact;
        public List<int> rewardIds = new List<int>();
        public List<int> rewardCounts = new List<int>();
        public MsgGetBossSlotTenRewards(JObject obj)
        {
            var result = (JObject)obj.GetValue("result");
            userId = this.Int(result, "userId", 0);
            gameId = this.Int(result, "gameId", 0);
            code = this.Int(result, "code", 0);
            JObject resNode = (JObject)result.GetValue("res");
            leftTimes = this.Int(resNode, "leftTimes", 0);
            var rewardArr = (JArray)resNode.GetValue("rewards");
            for (int i = 0; i < rewardArr.Count; i++)
            {
                JObject rewardNode = (JObject)rewardArr[i];
                int count = this.Int(rewardNode, "count", 0);
                int key = 0;
                if (this.String(rewardNode, "name", "").Equals("user:chip"))
                {
                    key = 101;
                }
                else if (this.String(rewardNode, "name", "").Equals("user:diamond"))
                {
                    key = 102;
                }
                else
                {
                    string[] splits = this.String(rewardNode, "name", "").Split(new string[] { ":1" }, StringSplitOptions.None);
                    key = int.Parse(splits[1]);
                    //神器
                    if (key == 3179 || key == 3180 || key == 3181 || key == 3182 || key == 3183)
                    {
                        isArtifact = true;
                    }
                }
                // Both lists are appended together, so rewardIds[i] and rewardCounts[i] always
                // describe the same reward.
                rewardIds.Add(key);
                rewardCounts.Add(count);
            }
        }
    }
}
