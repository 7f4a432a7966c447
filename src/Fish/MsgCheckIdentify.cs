/*
 * Parses an identity check reply read directly from the top-level object, not from a "result"
 * child. Flags fall back to false, text to "" and numbers to 0. An optional tips object is then
 * copied into a string map.
 */
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace Fish
{
    public class MsgCheckIdentify : MsgBase
    {
        public bool verified;
        public bool is_adult;
        public bool is_holiday;
        public bool is_limited;
        public bool allow_charge;
        public string citizen_id;
        public string sex;
        public string login_limited_msg;
        public string charge_limited_msg;
        public int age;
        public int birthday;
        public int limit_time;
        public int remaining_time;
        public int online_time;
        public int nextCheckTime;
        public int pay_limit;
        public long month_pay_limit;
        public int day_amount;
        public int month_amount;
        public long remaining_charge;

        public int expires_in;
        public int login_limited_code;
        public int charge_limited_code;
        public Dictionary<string, string> tips;

        public MsgCheckIdentify(JObject obj)
        {
            this.verified       = this.Bool(obj, "verified", false);
            this.is_adult       = this.Bool(obj, "is_adult", false);
            this.is_holiday     = this.Bool(obj, "is_holiday", false);
            this.is_limited     = this.Bool(obj, "is_limited", false);
            this.allow_charge   = this.Bool(obj, "allow_charge", false);
            this.citizen_id     = this.String(obj, "citizen_id", "");
            this.sex            = this.String(obj, "sex", "");
            this.login_limited_msg= this.String(obj, "login_limited_msg", "");
            this.charge_limited_msg= this.String(obj, "charge_limited_msg", "");
            this.age            = this.Int(obj, "age", 0);
            this.birthday       = this.Int(obj, "birthday", 0);
            this.limit_time     = this.Int(obj, "limit_time", 0);
            this.remaining_time = this.Int(obj, "remaining_time", 0);
            this.online_time    = this.Int(obj, "online_time", 0);
            this.nextCheckTime  = this.Int(obj, "nextCheckTime", 0);
            this.pay_limit      = this.Int(obj, "pay_limit", 0);
            // month_pay_limit and remaining_charge go through Long, so they keep values beyond the
            // int range, while the other amounts go through Int.
            this.month_pay_limit= this.Long(obj, "month_pay_limit", 0);
            this.day_amount     = this.Int(obj, "day_amount", 0);
            this.month_amount   = this.Int(obj, "month_amount", 0);
            this.remaining_charge= this.Long(obj, "remaining_charge", 0);
            this.expires_in     = this.Int(obj, "expires_in", 0);
            this.login_limited_code = this.Int(obj, "login_limited_code", 0);
            this.charge_limited_code= this.Int(obj, "charge_limited_code", 0);


            this.tips = new Dictionary<string, string>();
            // tips is always created; without a tips node it stays empty rather than null.
            if (obj["tips"] != null)
            {
                foreach (var item in (JObject)obj.GetValue("tips"))
                {
                    // Each value is stored as its JSON text, so a nested object or array is kept
                    // in serialized form rather than rejected.
                    this.tips.Add(item.Key, item.Value.ToString());
                }
            }

        }
    }
}
