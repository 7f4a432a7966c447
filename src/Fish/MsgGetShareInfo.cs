using Newtonsoft.Json.Linq;

namespace Fish
{
    /// <summary>
    /// What to share: {"result": {"code", "bossId", "shareType", "title", "contents", "url",
    /// "share_res_type": "html"|"video"|"png", "from"}}. bossId is above 0 for a boss kill.
    /// </summary>
    public class MsgGetShareInfo : MsgBase
    {
        public int code;
        public int bossId;
        public int shareType;
        public string title;
        public string contents;
        public string url;
        public string share_res_type = "";
        public string from = "";

        public MsgGetShareInfo()
        {
        }

        public MsgGetShareInfo(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            code = Int(result, "code");
            bossId = Int(result, "bossId");
            shareType = Int(result, "shareType");
            title = String(result, "title");
            contents = String(result, "contents");
            url = String(result, "url");
            share_res_type = String(result, "share_res_type");
            from = String(result, "from");
        }
    }
}
