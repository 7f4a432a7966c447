using Fish;
using Newtonsoft.Json.Linq;

namespace Fish
{
    /// <summary>
    /// Same reply shape as the lottery; rwd is the value won.
    /// </summary>
    public class MsgNewBieRewardHuanqu : MsgBase
    {
        //{"msgId":2132,"result":{"reqUserId":38949,"gameId":21,"rwd":10,"code":0,"userId":38949},"result_render":1}
        public long userId;
        public int code;
        public int gameId;
        public float rwd;
        public MsgNewBieRewardHuanqu(JObject obj)
        {
            var result = (JObject)obj.GetValue("result");
            userId = Int(result, "userId");
            gameId = Int(result, "gameId");
            code = Int(result, "code");
            rwd = Float(result, "rwd");
        }
    }
}
