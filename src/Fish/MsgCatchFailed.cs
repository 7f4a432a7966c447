/*
 * Reads reason, bulletId and fishId straight from the top-level object, not from a "result" child,
 * with 0 as the fallback for each.
 */
using Newtonsoft.Json.Linq;

namespace Fish
{
    public class MsgCatchFailed : MsgBase
    {
        public int reason;
        public int bulletId;
        public int fishId;
        public MsgCatchFailed(JObject obj)
        {
            this.reason = this.Int(obj, "reason", 0);
            this.bulletId = this.Int(obj, "bulletId", 0);
            this.fishId = this.Int(obj, "fishId", 0);
        }
    }
}
