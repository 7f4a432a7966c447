using Newtonsoft.Json.Linq;

namespace Fish
{
    /// <summary>
    /// A seat locks on a fish, or unlocks with fishId 0: {"result": {"seatId", "fishId"}}.
    /// </summary>
    public class MsgLockFish : MsgBase
    {
        public int seatId;
        public int fishId;

        public MsgLockFish(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            seatId = Int(result, "seatId");
            fishId = Int(result, "fishId");
        }
    }
}
