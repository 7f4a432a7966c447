/*
 * Reads the artifact reply into one Item per entry of result.items, in the server's order, plus
 * the two bonus rates. Through the MsgBase helpers, a missing id, level or rate reads as 0, and a
 * missing unlocked flag reads as false.
 */
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace Fish
{
    /// <summary>
    /// The player's artifacts: {"result": {"items": [{"id", "level", "unlocked"}], "reward_addition",
    /// "buy_addition"}}, the bonus rates of an unlocked artifact.
    /// </summary>
    public class MsgGetArtifactInfo : MsgBase
    {
        /// <summary>
        /// One artifact as sent, with no check that level and unlocked agree.
        /// </summary>
        public class Item
        {
            public int id;
            public int level;
            public bool unlocked;
        }

        public List<Item> items = new List<Item>();
        public int reward_addition;
        public int buy_addition;

        public MsgGetArtifactInfo(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            foreach (JObject o in (JArray)result["items"])
            {
                items.Add(new Item() { id = Int(o, "id"), level = Int(o, "level"), unlocked = Bool(o, "unlocked") });
            }
            reward_addition = Int(result, "reward_addition");
            buy_addition = Int(result, "buy_addition");
        }
    }
}
