using Newtonsoft.Json.Linq;

namespace Fish
{
    /// <summary>
    /// The result of a bag purchase: {"result": {"code"}}, 0 for success.
    /// </summary>
    public class MsgItemBuy : MsgBase
    {
        public int code;

        public MsgItemBuy(JObject obj)
        {
            code = Int((JObject)obj.GetValue("result"), "code");
        }
    }
}
