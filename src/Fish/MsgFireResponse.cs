/*
 * Reads the reply to one shot from the top-level object: reason, bullet and weapon ids, plus gold
 * and totalGold as longs, each with 0 as the fallback.
 */
using Newtonsoft.Json.Linq;

namespace Fish
{
    public class MsgFireResponse : MsgBase
    {
        public int reason;
        public int bulletId;
        public int weaponId;
        public long gold;
        public long totalGold;
        public MsgFireResponse(JObject obj)
        {
            this.reason = this.Int(obj, "reason", 0);
            this.bulletId = this.Int(obj, "bulletId", 0);
            this.weaponId = this.Int(obj, "weaponId", 0);
            this.gold = this.Long(obj, "gold", 0);
            this.totalGold = this.Long(obj, "totalGold", 0);
        }
    }
}
