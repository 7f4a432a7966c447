/*
 * Copies the local player's account values from one message into fields, reading each key once
 * with no checks between them.
 */
using Newtonsoft.Json.Linq;

namespace Fish
{
    /// <summary>
    /// The local player's data: {"result": {"userId", "vipLevel", "vipExp", "vipExpNext",
    /// "super_vip", "weaponId", "laserSaleStatus", "investNewUser", "fromFishGame"}}.
    /// </summary>
    public class MsgUserInfo : MsgBase
    {
        public long userId;
        public int vipLevel;
        public int vipExp;
        public int vipExpNext;
        public int super_vip;
        public int weaponId;
        public bool laserSaleStatus;
        public bool investNewUser;
        public bool fromFishGame;

        public MsgUserInfo(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            userId = Long(result, "userId");
            vipLevel = Int(result, "vipLevel");
            vipExp = Int(result, "vipExp");
            vipExpNext = Int(result, "vipExpNext");
            // The third argument is the value used for an absent key, as in MsgMonopolyInfo, where
            // an absent addition keeps the last bonus. So a missing super_vip reads as -1 rather
            // than 0.
            super_vip = Int(result, "super_vip", -1);
            weaponId = Int(result, "weaponId");
            laserSaleStatus = Bool(result, "laserSaleStatus");
            investNewUser = Bool(result, "investNewUser");
            fromFishGame = Bool(result, "fromFishGame");
        }
    }
}
