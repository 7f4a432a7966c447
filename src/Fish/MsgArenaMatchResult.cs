using Newtonsoft.Json.Linq;

namespace Fish
{
    /// <summary>
    /// An arena match ends: {"result": {"score", "totalScore", "topScore", "rank", "vipAdd",
    /// "weaponAdd", "artifactAdd"}}, the bonuses in percent.
    /// </summary>
    public class MsgArenaMatchResult : MsgBase
    {
        public int score;
        public int totalScore;
        public int topScore;
        public int rank;
        public int vipAdd;
        public int weaponAdd;
        public int artifactAdd;

        public MsgArenaMatchResult(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            score = Int(result, "score");
            totalScore = Int(result, "totalScore");
            topScore = Int(result, "topScore");
            rank = Int(result, "rank");
            vipAdd = Int(result, "vipAdd");
            weaponAdd = Int(result, "weaponAdd");
            artifactAdd = Int(result, "artifactAdd");
        }
    }
}
