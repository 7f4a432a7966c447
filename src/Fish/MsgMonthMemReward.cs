/*
 * Parses the monthly-membership reward reply into MsgGiftItem entries and an optional artifact
 * addition. Reward ids are mapped here by string rules rather than through Config.GetItemId, and
 * the list is filled whatever the code value.
 */
using Fish;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using UnityEngine;

namespace Fish
{
    public class MsgMonthMemReward : MsgBase
    {
        //{"msgId":2119,"result":{"artifact_addition":{"good_dynamic_id":"artifact:7004","item_info":{"dynamic_attribute":{"pro":1},"state":0},"ratio":110,"sort":4},"code":0,"reward":[{"itemId":"user:chip","count":100},{"itemId":"item:10009","count":400},{"itemId":"item:10036","count":3}],"chip":302030},"result_render":0}
        public int code;
        public MsgArtifactAddition artifactAddition;

        public List<MsgGiftItem> rewards = new List<MsgGiftItem>();
        public MsgMonthMemReward(JObject msgObj)
        {
            JObject result = (JObject)msgObj.GetValue("result");
            code = Int(result, "code");

            // reward must be present, since its Count is read without a null check.
            JArray rewardArray = (JArray)result.GetValue("reward");
            for (int i = 0; i < rewardArray.Count; i++)
            {
                JObject item = (JObject)rewardArray[i];
                int itemCount = Int(item, "count");

                string itemid = String(item, "itemId");
                // Any other id keeps item id 0.
                int rewardId = 0;
                // Only these two exact strings map to the fixed ids 101 and 102.
                if(itemid == "user:chip")
                {
                    rewardId = 101;
                }else if(itemid == "user:diamond")
                {
                    rewardId = 102;
                }else if(itemid.Split(':')[0] == "item")
                {
                    // An "item:" id is turned into an item id by subtracting 10000, e.g.
                    // "item:10036" gives 36.
                    rewardId = int.Parse(itemid.Split(':')[1]) - 10000;
                }

                // Counts are kept as sent, and the list order matches the reply's reward order.
                rewards.Add(new MsgGiftItem(rewardId, itemCount));
            }
            // This block runs only when artifact_addition exists; ratio is cast straight to int,
            // e.g. 110 in the sample reply.
            if (result["artifact_addition"]!=null)
            {
                JObject artifactAdditionJson = (JObject)result.GetValue("artifact_addition");
                // Without "good_dynamic_id" artifactAddition stays null.
                var goodDynamicId = artifactAdditionJson["good_dynamic_id"];
                if (goodDynamicId != null)
                {
                    artifactAddition = new MsgArtifactAddition();
                    // itemId comes from good_dynamic_id through Config.GetItemId, e.g.
                    // "artifact:7004" in the sample.
                    artifactAddition.itemId = Config.GetItemId((string)artifactAdditionJson.GetValue("good_dynamic_id"));
                    artifactAddition.ratio = (int)artifactAdditionJson.GetValue("ratio");
                }
            }
        }
    }
}
