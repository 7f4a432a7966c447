using Newtonsoft.Json.Linq;

namespace Fish
{
    /// <summary>
    /// Yesterday's compensation is paid: {"result": {"userId", "chip"}}.
    /// </summary>
    public class MsgBenefitsYesterday : MsgBase
    {
        public long userId;
        public long chip;

        public MsgBenefitsYesterday(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            userId = Long(result, "userId");
            chip = Long(result, "chip");
        }
    }
}
