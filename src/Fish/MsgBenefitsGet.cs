using Newtonsoft.Json.Linq;

namespace Fish
{
    /// <summary>
    /// A subsidy is claimed: {"result": {"reason", "userId", "chip"}}, reason 0 when paid.
    /// </summary>
    public class MsgBenefitsGet : MsgBase
    {
        public int reason;
        public long userId;
        public long chip;

        public MsgBenefitsGet(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            reason = Int(result, "reason");
            userId = Long(result, "userId");
            chip = Long(result, "chip");
        }
    }
}
