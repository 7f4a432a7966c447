/*
 * Reads the bag as a list of tabs, each holding its items, and keeps the server's order at both
 * levels. Every item's fields are copied as they are, and actions stays a raw JArray.
 */
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace Fish
{
    /// <summary>
    /// The bag list: {"result": {"tabs": [{"items": [{"id", "kindId", "count", "special",
    /// "expires", "actions": [{"send", "params"}]}]}]}}. kindId is the item id + 10000.
    /// </summary>
    public class MsgItemList : MsgBase
    {
        public class TabsArr
        {
            public class ItemsArr
            {
                public int id;
                public int kindId;
                public int count;
                public string special;
                public int expires;
                public JArray actions;
            }

            public List<ItemsArr> items = new List<ItemsArr>();
        }

        public List<TabsArr> tabs = new List<TabsArr>();

        public MsgItemList(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            // tabs and each tab's items must be arrays of objects; a missing one gives null, and
            // the foreach throws.
            foreach (JObject tabObj in (JArray)result.GetValue("tabs"))
            {
                TabsArr tab = new TabsArr();
                foreach (JObject itemObj in (JArray)tabObj.GetValue("items"))
                {
                    TabsArr.ItemsArr item = new TabsArr.ItemsArr();
                    item.id = Int(itemObj, "id");
                    item.kindId = Int(itemObj, "kindId");
                    item.count = Int(itemObj, "count");
                    item.special = String(itemObj, "special");
                    item.expires = Int(itemObj, "expires");
                    // An absent or non-array actions becomes an empty JArray, so actions is never
                    // null.
                    item.actions = itemObj["actions"] as JArray ?? new JArray();
                    tab.items.Add(item);
                }
                tabs.Add(tab);
            }
        }
    }
}
