using Newtonsoft.Json.Linq;

namespace Fish
{
    /// <summary>
    /// The dice progress: {"result": {"spin_bar_value", "spin_bar_total", "addition", "fishId",
    /// "drop_count"}}; a fish id above 0 is the fish whose kill dropped drop_count dice. An update
    /// without "addition" keeps the last bonus.
    /// </summary>
    public class MsgMonopolyInfo : MsgBase
    {
        public int spinBarValue;
        public int spinBarTotal;
        public float addition;
        public int fishId;
        public int drop_count;

        public MsgMonopolyInfo(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            spinBarValue = Int(result, "spin_bar_value");
            spinBarTotal = Int(result, "spin_bar_total", 1);
            addition = Float(result, "addition", MonopolyData.addition);
            fishId = Int(result, "fishId");
            drop_count = Int(result, "drop_count");
        }
    }
}
