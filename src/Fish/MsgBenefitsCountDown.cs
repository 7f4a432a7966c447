using Newtonsoft.Json.Linq;

namespace Fish
{
    /// <summary>
    /// The player is broke and a subsidy waits: {"result": {"userId", "cdLeftTime", "gainChips",
    /// "leftTimes"}}, the seconds to wait, the gold it gives and the subsidies left today.
    /// </summary>
    public class MsgBenefitsCountDown : MsgBase
    {
        public long userId;
        public int cdLeftTime;
        public int gainChips;
        public int leftTimes;

        public MsgBenefitsCountDown(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            userId = Long(result, "userId");
            cdLeftTime = Int(result, "cdLeftTime");
            gainChips = Int(result, "gainChips");
            leftTimes = Int(result, "leftTimes");
        }
    }
}
