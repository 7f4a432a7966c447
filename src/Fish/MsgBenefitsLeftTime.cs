using Newtonsoft.Json.Linq;

namespace Fish
{
    /// <summary>
    /// The subsidies left today: {"result": {"left"}}.
    /// </summary>
    public class MsgBenefitsLeftTime : MsgBase
    {
        public int left;

        public MsgBenefitsLeftTime(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            left = Int(result, "left");
        }
    }
}
