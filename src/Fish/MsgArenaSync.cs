using Newtonsoft.Json.Linq;

namespace Fish
{
    /// <summary>
    /// A seat's arena score and bullets left: {"result": {"seatId", "score", "bullet"}}.
    /// </summary>
    public class MsgArenaSync : MsgBase
    {
        public int seatId;
        public int score;
        public int bullet;

        public MsgArenaSync(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            seatId = Int(result, "seatId");
            score = Int(result, "score");
            bullet = Int(result, "bullet");
        }
    }
}
