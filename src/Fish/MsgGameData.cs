using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace Fish
{
    /// <summary>
    /// Per-game data: {"result": {"gameId", "gdata": {"tradeStatus", "present_limit_items": [kind
    /// ids], "sellLists": {"itemId": 0|1}}}}.
    /// </summary>
    public class MsgGameData : MsgBase
    {
        public class GData
        {
            public int tradeStatus;
            public List<int> present_limit_items = new List<int>();
            public Dictionary<string, int> sellLists = new Dictionary<string, int>();
        }

        public int gameId;
        public GData gdata = new GData();

        public MsgGameData(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            gameId = Int(result, "gameId");
            JObject gd = result["gdata"] as JObject;
            if (gd == null)
            {
                return;
            }
            gdata.tradeStatus = Int(gd, "tradeStatus");
            if (gd["present_limit_items"] is JArray)
            {
                gdata.present_limit_items = gd["present_limit_items"].ToObject<List<int>>();
            }
            if (gd["sellLists"] is JObject)
            {
                gdata.sellLists = gd["sellLists"].ToObject<Dictionary<string, int>>();
            }
        }
    }
}
