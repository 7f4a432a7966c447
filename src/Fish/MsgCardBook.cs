/*
 * Two message types read card book replies from a "result" object, taking action, gameId and
 * userId before touching info. MsgCardBookInfo copies three flat string-to-number maps and a small
 * general-card record out of result.info for one season. MsgCardBookMainInfo instead turns the
 * result.info array into one summary per season.
 */
using Newtonsoft.Json.Linq;
using System.Collections.Generic;

namespace Fish
{
    public class MsgCardBookInfo : MsgBase
    {
        public class Info
        {
            public class GeneralCardInfo
            {
                public int interval;
                public int flag;
                public int count;
            }
            public GeneralCardInfo              general_card_info;
            public Dictionary<string, int>      user_card_info         = new Dictionary<string, int>();
            public Dictionary<string, int>      flash_card_lottery_info= new Dictionary<string, int>();
            public Dictionary<string, int>      has_collected          = new Dictionary<string, int>();
        }
        public string   action;
        public int      userId;
        public int      gameId;
        public int      season_ver;
        public Info     info;
        /// <summary>
        /// result.info and its four children must all be present; a missing one makes the foreach
        /// or GetValue run on null and throw.
        /// </summary>
        public MsgCardBookInfo(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            this.action = String(result, "action", "");
            this.gameId = Int(result, "gameId", 0);
            this.userId = Int(result, "userId", 0);
            this.season_ver= Int(result, "season_ver", 0);
            this.info = new Info();
            JObject info = (JObject)result.GetValue("info");
            foreach (var item in (JObject)info.GetValue("user_card_info"))
            {
                // Values go through their JSON text and int.Parse, so 3 becomes 3, but a
                // fractional or non-numeric value throws FormatException; JObject keys are unique,
                // so Add meets no duplicate here.
                this.info.user_card_info.Add(item.Key, int.Parse(item.Value.ToString()));
            }

            foreach (var item in (JObject)info.GetValue("flash_card_lottery_info"))
            {
                this.info.flash_card_lottery_info.Add(item.Key, int.Parse(item.Value.ToString()));
            }

            foreach (var item in (JObject)info.GetValue("has_collected"))
            {
                this.info.has_collected.Add(item.Key, int.Parse(item.Value.ToString()));
            }
            // The record is created here before its fields are read, so callers get a non-null
            // general_card_info.
            this.info.general_card_info = new Info.GeneralCardInfo();
            JObject dict=(JObject)info.GetValue("general_card_info");
            this.info.general_card_info.interval= Int(dict, "interval", 0);
            this.info.general_card_info.flag    = Int(dict, "flag", 0);
            this.info.general_card_info.count   = Int(dict, "count", 0);
        }
      
    }
    public class MsgCardBookMainInfo : MsgBase
    {
        public class MainInfo
        {
            public int season_ver;
            public int own_count;
            public int total_count;
            public int is_current_season;
        }

        public int userId;
        public int gameId;
        public string action;
        /// <summary>
        /// The list is created in the constructor, so an empty info array gives an empty list
        /// rather than null.
        /// </summary>
        public List<MainInfo> info;

        public MsgCardBookMainInfo(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            this.action = String(result, "action", "");
            this.gameId = Int(result, "gameId", 0);
            this.userId = Int(result, "userId", 0);
            JArray arrInfo = (JArray)result.GetValue("info");
            this.info = new List<MainInfo>();
            // Entries keep the order the server lists them in; is_current_season stays a raw
            // number rather than a bool.
            if (arrInfo.Count > 0)
            {
                for(int i = 0; i < arrInfo.Count; ++i)
                {
                    JObject item = (JObject)arrInfo[i];
                    MainInfo info = new MainInfo();
                    info.season_ver         = Int(item, "season_ver", 0);
                    info.own_count          = Int(item, "own_count", 0);
                    info.total_count        = Int(item, "total_count", 0);
                    info.is_current_season  = Int(item, "is_current_season", 0);
                    this.info.Add(info);
                }
            }
        }
    }
}
