using Newtonsoft.Json.Linq;

namespace Fish
{
    /// <summary>
    /// A seat's super weapon starts: {"result": {"seatId", "skillId"}}, a laser (5106–5109) or a
    /// nuclear bomb.
    /// </summary>
    public class MsgSkillBegin : MsgBase
    {
        public int seatId;
        public int skillId;

        public MsgSkillBegin(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            seatId = Int(result, "seatId");
            skillId = Int(result, "skillId");
        }

        public static bool IsLaser(int skillId)
        {
            return skillId >= 5106 && skillId <= 5109;
        }
    }
}
