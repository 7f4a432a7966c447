/*
 * Parses the reply to changing the current cannon. code comes from result.ret, and only the first
 * key of ret.cur_battery is read: the key gives crgId and its value gives level.
 */
using Newtonsoft.Json.Linq;

namespace Fish
{
    public class MsgNewBatteryChangeBattery : MsgBase
    {
        //{"msgId":2128,"result":{"ret":{"code":0,"cur_battery":{"4202":2},"action":"success"},"userId":1005869},"result_render":1}
        public int code;
        public int userId;
        public int crgId;
        public int level;

        public MsgNewBatteryChangeBattery(JObject jobj)
        {
            JObject result = (JObject)jobj["result"];
            userId = Int(result, "userId");

            JObject ret = (JObject)result["ret"];
            code = Int(ret, "code");
            JObject cur_battery = (JObject)ret["cur_battery"];

            // E.g. {"4202":2} gives crgId 4202 and level 2; an empty object leaves both at 0.
            foreach (var item in cur_battery)
            {
                this.crgId = int.Parse(item.Key);
                this.level = (int)item.Value;
                break;
            }
        }

    }
}
