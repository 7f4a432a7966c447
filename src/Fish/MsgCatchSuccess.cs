/*
 * Parses a catch success message read from the top-level object, collecting the caught items. One
 * marker id is pulled out of the item list and turned into boxId instead of being kept as an item.
 */
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace Fish
{
    public class MsgCatchSuccess : MsgBase
    {
        public int seatId;
        public int bulletId;
        public int weaponId;
        public int fishId;
        public float dirx;
        public float diry;
        public int boxId;
        public List<MsgCommonItem> items = new List<MsgCommonItem>();
        public MsgCatchSuccess(JObject obj)
        {
            this.seatId = this.Int(obj, "seatId", 0);
            this.bulletId = this.Int(obj, "bulletId", 0);
            this.weaponId = this.Int(obj, "weaponId", 0);
            this.fishId = this.Int(obj, "fishId", 0);
            this.dirx = this.Float(obj, "dirx", 0f);
            this.diry = this.Float(obj, "diry", 0f);
            // The items array must exist, or Count runs on null and throws.
            JArray itemArray = (JArray)obj.GetValue("items");
            for (int i = 0; i < itemArray.Count; ++i)
            {
                JObject itemObj = (JObject)itemArray[i];
                MsgCommonItem item = new MsgCommonItem();
                item.itemId = this.Int(itemObj, "itemId", 0);
                item.itemCount = this.Long(itemObj, "count", 0);
                // The entry with itemId 65535 supplies boxId from its count, narrowed from long to
                // int; boxId stays 0 if no such entry exists, and a later one overwrites an
                // earlier one.
                if(item.itemId==65535)
                {
                    boxId = (int) item.itemCount;
                }
                else
                {
                    this.items.Add(item);
                }
            
            }
        }
    }
}
