using Newtonsoft.Json.Linq;

namespace Fish
{
    /// <summary>
    /// A seat's super weapon ends with what it won: {"result": {"seatId", "skillId", "gain"}}.
    /// </summary>
    public class MsgSkillGain : MsgBase
    {
        public int seatId;
        public int skillId;
        public long gain;

        public MsgSkillGain(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            seatId = Int(result, "seatId");
            skillId = Int(result, "skillId");
            gain = Long(result, "gain");
        }
    }
}
