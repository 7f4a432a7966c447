using Newtonsoft.Json.Linq;

namespace Fish
{
    /// <summary>
    /// The arena match nears its end: {"result": {"minute"}}, the minutes left.
    /// </summary>
    public class MsgArenaNearlyEnd : MsgBase
    {
        public int minute;

        public MsgArenaNearlyEnd(JObject obj)
        {
            minute = Int((JObject)obj.GetValue("result"), "minute");
        }
    }
}
