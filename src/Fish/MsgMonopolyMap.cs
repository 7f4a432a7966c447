/*
 * Reads the dice board. A nonzero code stops reading at once and leaves every other field at its
 * default: zeros, empty arrays and empty collections. With code 0, every listed key is required,
 * since each one is cast or converted without a null check. Cells and transfers are kept as the
 * server sends them, and reward item names become ids through Config.GetItemId.
 */
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace Fish
{
    /// <summary>
    /// The dice board: {"result": {"code", "mission_id", "left_seconds", "addition", "row", "col",
    /// "chess_index", "final_pos", "pointers": [cell], "rewards": [cell], "transfers": {"cell":
    /// cell}, "mission_rewards": [[{"name", "count"}]], "final_rewards": [{"name", "count"}]}}.
    /// </summary>
    public class MsgMonopolyMap : MsgBase
    {
        public int code;
        public int missionId;
        public int leftSeconds;
        public float addition;
        public int row;
        public int col;
        public int chessIndex;
        public int finalPos;
        public int[] pointers = new int[0];
        public int[] rewards = new int[0];
        public Dictionary<int, int> transfers = new Dictionary<int, int>();
        public List<List<MonoPolyRewardItem>> mission_rewards = new List<List<MonoPolyRewardItem>>();
        public List<MonoPolyRewardItem> finalRewards = new List<MonoPolyRewardItem>();

        public MsgMonopolyMap(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            code = Int(result, "code");
            if (code != 0)
            {
                return;
            }
            missionId = Int(result, "mission_id");
            leftSeconds = Int(result, "left_seconds");
            addition = Float(result, "addition");
            row = Int(result, "row");
            col = Int(result, "col");
            chessIndex = Int(result, "chess_index");
            finalPos = Int(result, "final_pos");
            // Each cell must convert to int or ToObject throws, and an absent key throws because
            // ToObject is then called on null.
            pointers = result["pointers"].ToObject<int[]>();
            rewards = result["rewards"].ToObject<int[]>();
            foreach (KeyValuePair<string, JToken> kv in (JObject)result["transfers"])
            {
                // Keys are parsed as ints, so a non-numeric key throws FormatException, and "07"
                // and "7" both land on 7, with the later one winning.
                transfers[int.Parse(kv.Key)] = (int)kv.Value;
            }
            foreach (JArray mission in (JArray)result["mission_rewards"])
            {
                mission_rewards.Add(ReadRewards(mission, 2));
            }
            finalRewards = ReadRewards((JArray)result["final_rewards"], 2);
        }

        /// <summary>
        /// Every caller here passes type 2, so all rewards of this message carry that type.
        /// </summary>
        private List<MonoPolyRewardItem> ReadRewards(JArray list, int type)
        {
            List<MonoPolyRewardItem> items = new List<MonoPolyRewardItem>();
            foreach (JObject reward in list)
            {
                items.Add(new MonoPolyRewardItem() { type = type, itemId = Config.GetItemId(String(reward, "name")), itemCount = Int(reward, "count") });
            }
            return items;
        }
    }
}
