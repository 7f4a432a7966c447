using Newtonsoft.Json.Linq;

namespace Fish
{
    /// <summary>
    /// The player has used up today's subsidies: {"result": {}}.
    /// </summary>
    public class MsgBenefitsUseUp : MsgBase
    {
        public MsgBenefitsUseUp(JObject obj)
        {
        }
    }
}
