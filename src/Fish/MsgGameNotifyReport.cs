using Newtonsoft.Json.Linq;

namespace Fish
{
    /// <summary>
    /// Counts of the notices that changed, in the same shape as MsgGameNotify.
    /// </summary>
    public class MsgGameNotifyReport : MsgGameNotify
    {
        public MsgGameNotifyReport(JObject obj) : base(obj)
        {
        }
    }
}
