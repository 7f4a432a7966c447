/*
 * Three message types parse cannon gift shop replies from a "result" object. Each first reads code
 * and stops on any nonzero value, leaving its list empty; otherwise it walks an array under "res".
 * Item names are turned into numeric ids through Config.GetItemId. The list parser builds full
 * product records, while the purchase and open parsers only collect id and count pairs as
 * MsgGiftItem.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace Fish
{
    public class MsgCannonGiftList : MsgBase
    {
        /// <summary>
        /// One shop entry; prices are whole numbers copied from price.old and price.new, and the
        /// two times come straight from the open_time pair without conversion.
        /// </summary>
        public class Product
        {
            public string           prodId;             // 商品编号
            public string           title;
            public string           icon;
            public string           preview;
            public string           tips;
            public int              buyMax;             // 最大可购买门数
            public int              oldPrice;           // 原价
            public int              newPrice;           // 现价
            public long             bgnTime;            // 开始时间
            public long             endTime;            // 结束时间
            public int              cannonId;
            public List<int>        wings    = new List<int>();
            public List<MsgCommonItem> items = new List<MsgCommonItem>();
        }
        public int code;
        public List<Product> products = new List<Product>();
        public MsgCannonGiftList(JObject jobj)
        {
            JObject result=(JObject)jobj["result"];
            code = Int(result, "code", 0);
            // On a nonzero code res is never read, so products stays an empty list rather than
            // null.
            if (code != 0)
            {
                return;
            }
            JObject res = (JObject)result["res"];
            JArray prodlist =(JArray) res["prodlist"];
            for(int i = 0; i < prodlist.Count; ++i)
            {
                JObject product=(JObject)prodlist[i];
                Product item = new Product();
                item.prodId = String(product, "product_id", "");
                item.title = String(product, "title", "");
                item.icon = String(product, "icon", "");
                item.preview =String(product, "preview", "");
                item.tips = String(product, "tips", "");
                item.buyMax = Int(product, "once_buy_max", 0);
                // Each product must have a price object and open_time, wings and content arrays;
                // if any is missing, the accesses that follow throw.
                JObject price= (JObject)product["price"];
                item.oldPrice = Int(price, "old", 0);
                item.newPrice =Int(price, "new", 0);
                JArray openTime = (JArray)product["open_time"]; // 炮台档期时间
                // open_time is read as a pair: index 0 is the start and index 1 the end, each cast
                // to Int64; an array shorter than two elements throws.
                item.bgnTime = (Int64)openTime[0];
                item.endTime = (Int64)openTime[1];
                item.cannonId = Int(product, "gun_crgid", 0);
                JArray wingArray = (JArray)product["wings"];    // 赠送的翅膀
                // Each wing is given as a bare name string and is stored as its item id, in array
                // order.
                for(int iWg= 0; iWg < wingArray.Count; ++iWg)
                {
                    String name = (string)wingArray[iWg];
                    int itemId = Config.GetItemId(name);
                    item.wings.Add(itemId);
                }
                JArray contentArray = (JArray)product["content"];
                // Content entries are objects with name and count; each becomes one MsgCommonItem,
                // and repeated names give repeated entries.
                for(int iCt= 0; iCt < contentArray.Count; ++iCt)
                {
                    JObject ctItem = (JObject)contentArray[iCt];
                    String name = String(ctItem, "name", "");
                    int itemId = Config.GetItemId(name);
                    int cnt = Int(ctItem, "count", 0);
                    item.items.Add(new MsgCommonItem(itemId, cnt));
                }
                this.products.Add(item);
            }
        }
    }
    /// <summary>
    /// Parses a purchase reply, collecting the bought items from res.items.
    /// </summary>
    public class MsgBuyProduct : MsgBase
    {
        public int                  code;
        public List<MsgGiftItem>    rewards = new List<MsgGiftItem>();
        public MsgBuyProduct(JObject jobj)
        {
            JObject result = (JObject)jobj["result"];
            code = Int(result, "code", 0);
            if (code != 0)
            {
                return;
            }
            JObject res =(JObject)result["res"];
            JArray items =(JArray)res["items"];
            for(int i = 0; i < items.Count; ++i)
            {
                JObject item =(JObject)items[i];
                var itemId = Config.GetItemId(String(item, "name", ""));
                int cnt = Int(item, "count", 0);
                this.rewards.Add(new MsgGiftItem(itemId, cnt));
            }
        }
    }
    /// <summary>
    /// Parses an opened gift reply; it has the same shape as MsgBuyProduct, but the list lives
    /// under res.rewards.
    /// </summary>
    public class MsgOpenCannonGift : MsgBase
    {
        public int                  code;
        public List<MsgGiftItem>    rewards = new List<MsgGiftItem>();
        public MsgOpenCannonGift(JObject jobj)
        {
            JObject result = (JObject)jobj["result"];
            code = Int(result, "code", 0);
            if (code != 0)
            {
                return;
            }
            JObject res = (JObject)result["res"];
            JArray items = (JArray)res["rewards"];
            for(int i = 0; i < items.Count; ++i)
            {
                JObject item = (JObject)items[i];
                int id = Config.GetItemId(String(item, "name", ""));
                int cnt = Int(item, "count", 0);
                this.rewards.Add(new MsgGiftItem(id, cnt));
            }
        }
    }
}
