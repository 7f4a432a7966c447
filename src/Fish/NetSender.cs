using Newtonsoft.Json.Linq;

namespace Fish
{
    /// <summary>
    /// Builds the requests to the game server: {"cmd": module, "params": {"action": action,
    /// "userId": ..., name: value, ...}}, and hands them to NetCenter.
    /// </summary>
    public static class NetSender
    {
        public class JObjectWrapper
        {
            public JObject jobj = new JObject();

            public void SetParam(string name, object value)
            {
                ((JObject)jobj["params"])[name] = value == null ? JValue.CreateNull() : JToken.FromObject(value);
            }
        }

        public static JObjectWrapper WrapFishMsg(string module, string action)
        {
            JObjectWrapper wrapper = new JObjectWrapper();
            wrapper.jobj["cmd"] = module;
            wrapper.jobj["params"] = new JObject();
            wrapper.SetParam("action", action);
            wrapper.SetParam("userId", Me.userId);
            return wrapper;
        }

        /// <summary>
        /// keyValues are name/value pairs added to the params.
        /// </summary>
        public static void SendFishMsg(string module, string action, params object[] keyValues)
        {
            JObjectWrapper wrapper = WrapFishMsg(module, action);
            for (int i = 0; i + 1 < keyValues.Length; i += 2)
            {
                wrapper.SetParam(keyValues[i].ToString(), keyValues[i + 1]);
            }
            NetCenter.Send(wrapper.jobj);
        }

        /// <summary>
        /// Wears a wing; the id is the server's kind id (item id + 10000).
        /// </summary>
        public static void SendDressWingMsg(int wingKindId)
        {
            SendFishMsg("game", "dress_wing", "wingId", wingKindId);
        }

        public static void GetWingInfo()
        {
            SendFishMsg("game", "wing_info");
        }
    }
}
