/*
 * Declares a message type whose constructor ignores the incoming JSON entirely.
 */
using Newtonsoft.Json.Linq;

namespace Fish
{
    public class MsgBindUser : MsgBase
    {
        public MsgBindUser(JObject msg)
        {
        }
    }
}
