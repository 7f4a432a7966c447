/*
 * Reads a shot broadcast from the top-level object, not from a "result" child: seat, bullet and
 * weapon ids, the x and y floats, and gold as a long.
 */
using Newtonsoft.Json.Linq;

namespace Fish
{
    public class MsgFireBroadcast : MsgBase
    {
        public int seatId;
        public int bulletId;
        public int weaponId;
        public float x;
        public float y;
        public long gold;
        public MsgFireBroadcast(JObject obj)
        {
            this.seatId = this.Int(obj, "seatId", 0);
            this.bulletId = this.Int(obj, "bulletId", 0);
            this.weaponId = this.Int(obj, "weaponId", 0);
            // A missing coordinate becomes 0.
            this.x = this.Float(obj, "x", 0f);
            this.y = this.Float(obj, "y", 0f);
            // gold, like the ids, has 0 as its fallback.
            this.gold = this.Long(obj, "gold", 0);
        }
    }
}
