/*
 * Parses the cannon level-up reply into code, gameId, userId and rareGunId, read as flat fields of
 * result with no branching on code.
 */
using Newtonsoft.Json.Linq;

namespace Fish
{
    public class MsgNewBattreryLevelUp : MsgBase
    {
        public int code;
        public int gameId;
        public int userId;
        public int rareGunId;
        public MsgNewBattreryLevelUp(JObject obj)
        {
            var result = (JObject)obj.GetValue("result");
            code = Int(result, "code");
            gameId = Int(result, "gameId");
            userId = Int(result, "userId");
            rareGunId = Int(result, "rareGunId");
        }
    }
}
