using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace Fish
{
    /// <summary>
    /// A hatch action's answer: {"result": {"code", "eggId", "mult", "rewards": [{"name",
    /// "count"}]}}; eggId is the egg opened or made.
    /// </summary>
    public class MsgHatchResult : MsgBase
    {
        public int code;
        public int eggId;
        public int mult;
        public List<MsgGiftItem> rewards = new List<MsgGiftItem>();

        public MsgHatchResult(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            code = Int(result, "code");
            eggId = Int(result, "eggId");
            mult = Int(result, "mult", 1);
            JArray list = result["rewards"] as JArray;
            if (list == null)
            {
                return;
            }
            foreach (JObject reward in list)
            {
                rewards.Add(new MsgGiftItem(Config.GetItemId(String(reward, "name")), Int(reward, "count")));
            }
        }
    }
}
