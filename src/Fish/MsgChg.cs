/*
 * Parses a change notification from "result" into optional asset (ud), game (gd) and item (itm)
 * sections. Absent sections leave ud and gd null and itm empty. Fields missing inside a present
 * section fall back to -1 instead of 0, so 0 and missing stay distinct.
 */
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace Fish
{
    public class MsgChg : MsgBase
    {
        public class Ud
        {
            public long chip;
            public long diamond;
            public int  coupon;
            public int  charm;
            public int  conch;
        }
        public class Gd
        {
            public int  exp;
            public int  level;
        }
        public int  gameId;
        public long userId;
        public Ud   ud;
        public Gd   gd;
        public int fish_catch;
        public Dictionary<int, int> itm = new Dictionary<int, int>();
        /// <summary>
        /// The empty constructor leaves ud and gd null and itm empty.
        /// </summary>
        public MsgChg()
        {
        }
        public MsgChg(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            this.gameId = Int(result, "gameId", 0);
            this.userId = Long(result, "userId", 0);
            fish_catch = Int(result, "fish_catch", -1);
            if (result["ud"] != null)
            {
                JObject ud = (JObject)result.GetValue("ud");
                this.ud = new Ud();
                this.ud.chip = Long(ud, "chip", -1);
                this.ud.diamond = Long(ud, "diamond", -1);
                this.ud.coupon = Int(ud, "coupon", -1);
                this.ud.charm = Int(ud, "charm", -1);
                this.ud.conch = Int(ud, "conch", -1);
            }
            if (result["gd"] != null)
            {
                JObject gd = (JObject)result.GetValue("gd");
                this.gd = new Gd();
                this.gd.exp = Int(gd, "exp", -1);
                this.gd.level = Int(gd, "level", -1);
            }
            if (result["itm"] != null)
            {
                JObject itm = (JObject)result.GetValue("itm");
                foreach (var item in itm)
                {
                    var key = item.Key;
                    // Only keys starting with "item:" are kept, compared ordinally; other keys are
                    // skipped.
                    if (key.StartsWith("item:", System.StringComparison.Ordinal))
                    {
                        // The key is split on ":1" and the second piece is parsed, so "item:1101"
                        // becomes id 101; the value is cast to int, and Add throws if two keys
                        // give the same id.
                        int id = int.Parse(key.Split(new string[] { ":1" }, System.StringSplitOptions.None)[1]);
                        int count = (int)item.Value;
                        this.itm.Add(id, count);
                    }
                }
            }
        }
    }
}
