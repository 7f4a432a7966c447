using Newtonsoft.Json.Linq;

namespace Fish
{
    /// <summary>
    /// The player's arena state: {"result": {"taskScore", "taskRewarded"}}, the daily goal's score and
    /// whether its reward is taken.
    /// </summary>
    public class MsgArenaInfo : MsgBase
    {
        public int taskScore;
        public bool taskRewarded;

        public MsgArenaInfo(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            taskScore = Int(result, "taskScore");
            taskRewarded = Bool(result, "taskRewarded");
        }
    }
}
