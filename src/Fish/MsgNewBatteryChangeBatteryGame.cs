/*
 * Parses the in-game cannon-change broadcast from a flat result: code is taken from reason, crgId
 * from batteryId, plus userId, seatId and level, all read whatever the code value.
 */
using Fish;
using Newtonsoft.Json.Linq;

namespace Fish
{
    public class MsgNewBatteryChangeBatteryGame : MsgBase
    {
        //{"msgId":2128,"result":{"ret":{"code":0,"cur_battery":{"4202":2},"action":"success"},"userId":1005869},"result_render":1}
        public int code;
        public int userId;
        public int seatId;
        public int crgId;
        public int level;

        public MsgNewBatteryChangeBatteryGame(JObject jobj)
        {
            JObject result = (JObject)jobj["result"];
            code = Int(result, "reason");
            userId = Int(result, "userId");
            seatId = Int(result, "seatId");
            crgId = Int(result, "batteryId");
            level = Int(result, "level");
       }

    }
}
