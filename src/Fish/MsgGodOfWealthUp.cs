using Newtonsoft.Json.Linq;

namespace Fish
{
    /// <summary>
    /// The god of wealth grows: {"result": {"level", "value", "maxValue"}}, the level 1 to 4.
    /// </summary>
    public class MsgGodOfWealthUp : MsgBase
    {
        public int level;
        public int value;
        public int maxValue;

        public MsgGodOfWealthUp(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            level = Int(result, "level");
            value = Int(result, "value");
            maxValue = Int(result, "maxValue");
        }
    }
}
