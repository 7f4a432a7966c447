/*
 * Parses a certification reward reply from "result": code and action come first, then, only when
 * code is 0, the rwd array becomes MsgGiftItem entries keyed by item id.
 */
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace Fish
{
    public class MsgCertificationReward : MsgBase
    {
        public int code;
        public List<MsgGiftItem> giftItems;
        public string entertype;
        public string action;
        public MsgCertificationReward(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            this.code = this.Int(result, "code", 0);
            this.action = this.String(result, "action", "");
            // A nonzero code returns before giftItems is created, so it stays null; an absent or
            // empty rwd array leaves it null too.
            if (code != 0)
            {
                return;
            }
            JArray jsonArrRwd = (JArray)result.GetValue("rwd");
            if (jsonArrRwd != null && jsonArrRwd.Count > 0)
            {
                giftItems = new List<MsgGiftItem>();
                for (int i = 0; i < jsonArrRwd.Count; ++i)
                {
                    MsgGiftItem item;
                    JObject rwd = (JObject)jsonArrRwd[i];
                    int count = this.Int(rwd, "count", 0);
                    // "user:chip", "user:diamond" and "user:coupon" map to 101, 102 and 103.
                    if (this.String(rwd, "name", "").Equals("user:chip"))
                    {
                        item = new MsgGiftItem(101, count);
                    }
                    else if (this.String(rwd, "name", "").Equals("user:diamond"))
                    {
                        item = new MsgGiftItem(102, count);
                    }
                    else if (this.String(rwd, "name", "").Equals("user:coupon"))
                    {
                        item = new MsgGiftItem(103, count);
                    }
                    else
                    {
                        // Other names are split on ":1" and the second piece is parsed, so
                        // "item:1205" gives id 205; a name without ":1" throws.
                        item = new MsgGiftItem(int.Parse(this.String(rwd, "name", "").Split(new string[] { ":1" }, System.StringSplitOptions.None)[1]), count);
                    }
                    giftItems.Add(item);
                }
            }
        }
    }
}
