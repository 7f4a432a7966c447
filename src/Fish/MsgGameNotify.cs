/*
 * Reads the notify object into one NotifyBase per notice name, each carrying only its count;
 * MsgGameNotifyReport reuses this constructor unchanged.
 */
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace Fish
{
    /// <summary>
    /// The notices' counts: {"result": {"notify": {name: count}}}.
    /// </summary>
    public class MsgGameNotify : MsgBase
    {
        public Dictionary<string, NotifyBase> notifyList = new Dictionary<string, NotifyBase>();

        public MsgGameNotify(JObject obj)
        {
            JObject notify = ((JObject)obj.GetValue("result"))["notify"] as JObject;
            // An absent or non-object notify leaves notifyList empty, and a count that does not
            // convert to int throws.
            if (notify == null)
            {
                return;
            }
            foreach (KeyValuePair<string, JToken> kv in notify)
            {
                notifyList[kv.Key] = new NotifyBase() { _count = (int)kv.Value };
            }
        }
    }
}
