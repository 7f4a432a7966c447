using Newtonsoft.Json.Linq;
using UnityEngine;

namespace Fish
{
    /// <summary>
    /// A seat's super weapon fires: {"result": {"seatId", "skillId", "x", "y"}}, the point as
    /// fractions of the screen.
    /// </summary>
    public class MsgSkillFire : MsgBase
    {
        public int seatId;
        public int skillId;
        public Vector2 percent;

        public MsgSkillFire(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            seatId = Int(result, "seatId");
            skillId = Int(result, "skillId");
            percent = new Vector2(Float(result, "x"), Float(result, "y"));
        }
    }
}
