/*
 * Reads a gun change from "result": game, user, seat, reason and the new crgId, each with 0 as the
 * fallback.
 */
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace Fish
{
    public class MsgChangeGun : MsgBase
    {
        public int gameId;
        public int userId;
        public int reason;
        public int seatId;
        public int crgId;
        public List<int> activeGuns;
        public MsgChangeGun(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            this.gameId = this.Int(result, "gameId", 0);
            this.userId = this.Int(result, "userId", 0);
            this.seatId = this.Int(result, "seatId", 0);
            this.reason = this.Int(result, "reason", 0);
            this.crgId  = this.Int(result, "crgId", 0);
        }    
    }
}
