/*
 * Parses the cannon-upgrade reply: userId from result, code from result.ret, and on a zero code
 * crgId from batteryId and level from new_level. The old level and cost are not read.
 */
using Fish;
using Newtonsoft.Json.Linq;

namespace Fish
{
    public class MsgNewBatteryUpgradeBattery : MsgBase
    {
        //{"msgId":2127,"result":{"ret":{"batteryId":4202,"code":0,"cost":{"item_sum":0,"item:7100":40000},"action":"success","new_level":2,"old_level":1},"userId":1005869},"result_render":1}
        public int code;
        public int userId;
        public int crgId;
        public int level;

        public MsgNewBatteryUpgradeBattery(JObject jobj)
        {
            JObject result = (JObject)jobj["result"];
            userId = Int(result, "userId");

            JObject ret = (JObject)result["ret"];
            code = Int(ret, "code");
            // E.g. the sample gives crgId 4202 and level 2; on a nonzero code both stay 0.
            if (code == 0)
            {
                crgId = (int)ret["batteryId"];
                level = (int)ret["new_level"];
            }
        }

    }
}
