/*
 * Turns one game's data message into a MsgGameData whose GData part is never null. Only gameId is
 * read before the gdata check. Each optional part of gdata is taken only when it has the expected
 * JSON type, so a missing or mistyped part keeps the empty default from the field initializers.
 */
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace Fish
{
    /// <summary>
    /// Per-game data: {"result": {"gameId", "gdata": {"tradeStatus", "present_limit_items": [kind
    /// ids], "sellLists": {"itemId": 0|1}, "lucky_wheel_shop_info": [productId]}}}.
    /// </summary>
    public class MsgGameData : MsgBase
    {
        public class GData
        {
            public int tradeStatus;
            public List<int> present_limit_items = new List<int>();
            public Dictionary<string, int> sellLists = new Dictionary<string, int>();
            /// <summary>
            /// The shop products that the lucky wheel event counts (game 28).
            /// </summary>
            public List<string> lucky_wheel_shop_info = new List<string>();
        }

        public int gameId;
        public GData gdata = new GData();

        public MsgGameData(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            gameId = Int(result, "gameId");
            JObject gd = result["gdata"] as JObject;
            // A missing gdata, or one that is not an object, returns here with tradeStatus 0 and
            // all three collections empty but not null.
            if (gd == null)
            {
                return;
            }
            gdata.tradeStatus = Int(gd, "tradeStatus");
            if (gd["present_limit_items"] is JArray)
            {
                gdata.present_limit_items = gd["present_limit_items"].ToObject<List<int>>();
            }
            if (gd["lucky_wheel_shop_info"] is JArray)
            {
                gdata.lucky_wheel_shop_info = gd["lucky_wheel_shop_info"].ToObject<List<string>>();
            }
            // The "itemId" keys stay strings, and each value must convert to int or ToObject
            // throws.
            if (gd["sellLists"] is JObject)
            {
                gdata.sellLists = gd["sellLists"].ToObject<Dictionary<string, int>>();
            }
        }
    }
}
