using Newtonsoft.Json.Linq;

namespace Fish
{
    /// <summary>
    /// A seat's fury starts or ends: {"result": {"seatId", "isFury", "furyLevel"}}.
    /// </summary>
    public class MsgFury : MsgBase
    {
        public int seatId;
        public bool isFury;
        public int furyLevel;

        public MsgFury(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            seatId = Int(result, "seatId");
            isFury = Bool(result, "isFury");
            furyLevel = Int(result, "furyLevel");
        }
    }
}
