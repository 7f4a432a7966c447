using Newtonsoft.Json.Linq;

namespace Fish
{
    /// <summary>
    /// A player wears a wing: {"result": {"userId", "wingId", "autoLock"}}, the wing's item id, and
    /// whether its skill locks on fish by itself.
    /// </summary>
    public class MsgDressWing : MsgBase
    {
        public long userId;
        public int wingId;
        public bool autoLock;

        public MsgDressWing(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            userId = Long(result, "userId");
            wingId = Int(result, "wingId");
            autoLock = Bool(result, "autoLock");
        }
    }
}
