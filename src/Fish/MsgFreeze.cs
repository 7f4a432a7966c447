using Newtonsoft.Json.Linq;

namespace Fish
{
    /// <summary>
    /// The fish freeze or thaw: {"result": {"frozen"}}.
    /// </summary>
    public class MsgFreeze : MsgBase
    {
        public bool frozen;

        public MsgFreeze(JObject obj)
        {
            frozen = Bool((JObject)obj.GetValue("result"), "frozen");
        }
    }
}
