/*
 * Reads the fixed hatching rules in four independent passes: egg ids, the conch cost of each pit
 * unlock, the synthesize cost of each star, and the task table. Each part is required. A missing
 * key yields null, and the cast or foreach on it throws, so one absent part fails the whole
 * message.
 */
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace Fish
{
    /// <summary>
    /// The hatching rules: {"result": {"eggs": [egg item ids by star], "unlocks": [{"conch_count"}],
    /// "matures": [{"star", "synthesize_cost"}], "tasks": {taskId: {"desc", "reward_id",
    /// "reward_count"}}}}.
    /// </summary>
    public class MsgHatchStaticInfo : MsgBase
    {
        public List<int> eggs = new List<int>();
        public List<Hatch.UnclockConfig> unlocks = new List<Hatch.UnclockConfig>();
        public List<Hatch.MatureInfo> matures = new List<Hatch.MatureInfo>();
        public Dictionary<string, Hatch.TaskConfig> tasks = new Dictionary<string, Hatch.TaskConfig>();

        public MsgHatchStaticInfo(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            // Replaces the initializer's list, and every element must convert to int.
            eggs = result["eggs"].ToObject<List<int>>();
            foreach (JObject unlock in (JArray)result["unlocks"])
            {
                unlocks.Add(new Hatch.UnclockConfig() { conch_count = Int(unlock, "conch_count") });
            }
            foreach (JObject mature in (JArray)result["matures"])
            {
                matures.Add(new Hatch.MatureInfo() { star = Int(mature, "star"), synthesize_cost = Int(mature, "synthesize_cost") });
            }
            // Task ids stay the string keys of the JSON object, and each value must be an object
            // or the cast throws.
            foreach (KeyValuePair<string, JToken> kv in (JObject)result["tasks"])
            {
                JObject task = (JObject)kv.Value;
                tasks[kv.Key] = new Hatch.TaskConfig() { desc = String(task, "desc"), reward_id = Int(task, "reward_id"), reward_count = Int(task, "reward_count") };
            }
        }
    }
}
