/*
 * Parses a daily-reward reply: on a zero code, each entry of result.reward becomes a
 * MonoPolyRewardItem whose name is mapped to an item id. Each item is also registered as a
 * property event, and the returned id is kept on the item.
 */
using Newtonsoft.Json.Linq;
using System.Collections.Generic;

namespace Fish
{
    public class MsgMonopolyGetDailyReward : MsgBase
    {
        public int gameId;
        public int userId;
        public int code;
        public List<MonoPolyRewardItem> items = new List<MonoPolyRewardItem>();
        public MsgMonopolyGetDailyReward(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            code = Int(result, "code");
            if (code != 0)
            {
                return;
            }
            JArray rewards = (JArray)result.GetValue("reward");
            if (rewards != null)
            {
                for (int i = 0; i < rewards.Count; i++)
                {
                    JObject item = (JObject)rewards[i];
                    int itemId = Config.GetItemId(String(item, "name"));
                    int count = Int(item, "count");
                    var rewardItem = new MonoPolyRewardItem
                    {
                        itemId = itemId,
                        itemCount = count,
                    };
                    // Registration happens inside the constructor, so every parse of a reply
                    // registers its rewards once more.
                    rewardItem.evtId = HandlerPlayerProperty.inst.RegisterPropertyEvent(40, count, itemId);
                    items.Add(rewardItem);
                }
            }
        }
    }
}
