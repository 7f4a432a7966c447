/*
 * Reads a chat emoji message from "result": the game and seat ids, and the msg string with "" as
 * its fallback.
 */
using Newtonsoft.Json.Linq;

namespace Fish
{
    public class MsgChatEmoji : MsgBase
    {
        public int  gameId;
        public int  seatId;
        public string msg;
        public MsgChatEmoji(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            gameId = Int(result, "gameId", 0);
            seatId = Int(result, "seatId", 0);
            msg = String(result, "msg", "");
        }
    }
}
