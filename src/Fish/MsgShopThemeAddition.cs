/*
 * Reads the theme bonus and, for each shop product id, the icon and count to show for it.
 */
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace Fish
{
    /// <summary>
    /// The theme event's bonus on shop products: {"result": {"addition", "items": {productId:
    /// {"itemIcon", "itemCount"}}}}.
    /// </summary>
    public class MsgShopThemeAddition : MsgBase
    {
        /// <summary>
        /// Both fields are kept as strings, the count included.
        /// </summary>
        public class Item
        {
            public string itemIcon;
            public string itemCount;
        }

        public int addition;
        public Dictionary<string, Item> items = new Dictionary<string, Item>();

        public MsgShopThemeAddition(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            addition = Int(result, "addition");
            JObject list = result["items"] as JObject;
            // A missing or non-object items leaves the dictionary empty, and each present value
            // must be an object or the cast throws.
            if (list == null)
            {
                return;
            }
            foreach (KeyValuePair<string, JToken> kv in list)
            {
                JObject item = (JObject)kv.Value;
                items[kv.Key] = new Item() { itemIcon = String(item, "itemIcon"), itemCount = String(item, "itemCount") };
            }
        }
    }
}
