using Newtonsoft.Json.Linq;

namespace Fish
{
    /// <summary>
    /// Something happens in a boss's event: {"result": {"event"}}, e.g. "goldgod_sprinkle".
    /// </summary>
    public class MsgBossEvent : MsgBase
    {
        public string evt;

        public MsgBossEvent(JObject obj)
        {
            evt = String((JObject)obj.GetValue("result"), "event");
        }
    }
}
