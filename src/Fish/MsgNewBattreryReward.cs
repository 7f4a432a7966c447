/*
 * Parses a cannon-level reward reply into code, gameId, userId and a dictionary from mapped item
 * id to count, one entry per element of rewards, read whatever the code value.
 */
using Newtonsoft.Json.Linq;
using System.Collections.Generic;

namespace Fish
{
    /// <summary>
    /// Reward for a cannon level; keys are the item ids of the rewards' "itemId" names.
    /// </summary>
    public class MsgNewBattreryReward : MsgBase
    {
        //{"msgId":2103,"result":{"reqUserId":38246,"gameId":21,"level":22,"itemId":"item:10022","rewards":[{"itemId":"user:chip","count":700}],"code":0,"userId":38246},"result_render":1}
        public int code;
        public int gameId;
        public int userId;
        public Dictionary<int, int> rewards = new Dictionary<int, int>();
        public MsgNewBattreryReward(JObject obj)
        {
            var result = (JObject)obj.GetValue("result");
            code = Int(result, "code");
            gameId = Int(result, "gameId");
            userId = Int(result, "userId");
            // rewards must be present, since its Count is read without a null check.
            var rewardsJson = (JArray)result.GetValue("rewards");
            for (int i = 0; i < rewardsJson.Count; i++)
            {
                var content = (JObject)rewardsJson[i];
                int count = Int(content, "count");
                string itemId = String(content, "itemId");
                // E.g. "item:10022" gives 22 and "user:chip" gives 101.
                int rewardItemId = Config.GetItemId(itemId);
                // Dictionary.Add throws if two rewards map to the same id, so each id may appear
                // only once per reply.
                rewards.Add(rewardItemId, count);
            }
        }
    }
}
