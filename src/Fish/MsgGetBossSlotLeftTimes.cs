/*
 * Reads the remaining boss slot draw count from "result", along with seat, user, game and code,
 * each with 0 as the fallback.
 */
using Newtonsoft.Json.Linq;

namespace Fish
{
    public class MsgGetBossSlotLeftTimes : MsgBase
    {
        public int seatId;
        public int userId;
        public int gameId;
        public int code;
        public int leftTimes;
        public MsgGetBossSlotLeftTimes(JObject obj)
        {
            JObject res =(JObject)obj.GetValue("result");
            seatId = this.Int(res, "seatId", 0);
            userId = this.Int(res, "userId",0);
            gameId= this.Int(res, "gameId",0);
            leftTimes= this.Int(res, "leftTimes",0);
            code = this.Int(res, "code",0);
        }
    }
}
