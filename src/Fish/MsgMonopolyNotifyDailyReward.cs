/*
 * Parses the daily-reward status notice: gameId, userId and code are always read, then on a zero
 * code the use counters, remaining seconds, recvFlag, task_id and the reward list. Unlike
 * MsgMonopolyGetDailyReward it registers no property events, so its items leave evtId at its
 * default.
 */
using Newtonsoft.Json.Linq;
using System.Collections.Generic;

namespace Fish
{
    public class MsgMonopolyNotifyDailyReward : MsgBase
    {
        public List<MonoPolyRewardItem> items = new List<MonoPolyRewardItem>();
        public int gameId;
        public int userId;
        public int code;


        /// <summary>
        /// These fields stay 0 and recvFlag stays false when code is nonzero.
        /// </summary>
        public int totalCount;
        public int dayUseCount;
        public bool recvFlag;
        public int leftSeconds;
        public int task_id;
        public MsgMonopolyNotifyDailyReward(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            gameId = Int(result, "gameId");
            userId = Int(result, "userId");
            code = Int(result, "code");
            if (code != 0)
            {
                return;
            }
            totalCount = Int(result, "totalCount");
            dayUseCount = Int(result, "dayUseCount");
            leftSeconds = Int(result, "leftSeconds");
            recvFlag = Bool(result, "recvFlag");
            task_id = Int(result, "task_id");
            // A missing reward array leaves items empty; each entry's name is mapped to an item id
            // with Config.GetItemId.
            JArray rewards = (JArray)result.GetValue("reward");
            if (rewards != null)
            {
                for(int i = 0; i < rewards.Count; i++)
                {
                    JObject item = (JObject)rewards[i];
                    int itemId = Config.GetItemId(String(item, "name"));
                    int count = Int(item, "count");
                    var rewardItem = new MonoPolyRewardItem
                    {
                        itemId = itemId,
                        itemCount = count,
                    };
                    items.Add(rewardItem);
                }
            }
        }
    }
}
