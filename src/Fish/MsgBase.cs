using Newtonsoft.Json.Linq;

namespace Fish
{
    /// <summary>
    /// Base of the server message classes and a plain JSON reader. Each helper returns def when the
    /// object is null, the key is absent or its value is JSON null.
    /// </summary>
    public class MsgBase
    {
        public int Int(JObject o, string key, int def = 0)
        {
            JToken token = Value(o, key);
            return token == null ? def : (int)token;
        }

        public long Long(JObject o, string key, long def = 0)
        {
            JToken token = Value(o, key);
            return token == null ? def : (long)token;
        }

        public float Float(JObject o, string key, float def = 0f)
        {
            JToken token = Value(o, key);
            return token == null ? def : (float)token;
        }

        public double Double(JObject o, string key, double def = 0)
        {
            JToken token = Value(o, key);
            return token == null ? def : (double)token;
        }

        public bool Bool(JObject o, string key, bool def = false)
        {
            JToken token = Value(o, key);
            return token == null ? def : (bool)token;
        }

        public string String(JObject o, string key, string def = "")
        {
            JToken token = Value(o, key);
            return token == null ? def : (string)token;
        }

        private static JToken Value(JObject o, string key)
        {
            if (o == null)
            {
                return null;
            }
            JToken token = o[key];
            if (token == null || token.Type == JTokenType.Null)
            {
                return null;
            }
            return token;
        }
    }
}
