/*
 * Reads the fund's unlock flag and two reward tables; both tables go through the same row reader,
 * so their rows share one shape.
 */
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace Fish
{
    /// <summary>
    /// The growth fund: {"result": {"isUnlock", "gunUpReward": [row], "growUpFundReward": [row]}},
    /// a row {"level", "itemId", "count", "rewarded"}.
    /// </summary>
    public class MsgGrowUpFund : MsgBase
    {
        public bool isUnlock;
        public List<MsgGrowUpItemData> gunUpReward;
        public List<MsgGrowUpItemData> growUpFundReward;

        public MsgGrowUpFund(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            isUnlock = Bool(result, "isUnlock");
            // Both arrays must be present: a missing key casts to null, and the foreach in Rows
            // then throws.
            gunUpReward = Rows((JArray)result["gunUpReward"]);
            growUpFundReward = Rows((JArray)result["growUpFundReward"]);
        }

        /// <summary>
        /// Builds a new list on each call, one MsgGrowUpItemData per element in the array's order;
        /// an element that is not an object throws.
        /// </summary>
        private List<MsgGrowUpItemData> Rows(JArray array)
        {
            List<MsgGrowUpItemData> rows = new List<MsgGrowUpItemData>();
            foreach (JObject o in array)
            {
                rows.Add(new MsgGrowUpItemData() { level = Int(o, "level"), itemId = Int(o, "itemId"), count = Int(o, "count"), rewarded = Bool(o, "rewarded") });
            }
            return rows;
        }
    }
}
