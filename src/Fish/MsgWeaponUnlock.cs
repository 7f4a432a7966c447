using Newtonsoft.Json.Linq;

namespace Fish
{
    /// <summary>
    /// A seat unlocks a higher weapon and gets its award (ct_weapon_unlock): {"result": {"seatId",
    /// "weaponId", "award"}}.
    /// </summary>
    public class MsgWeaponUnlock : MsgBase
    {
        public int seatId;
        public int weaponId;
        public long award;

        public MsgWeaponUnlock(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            seatId = Int(result, "seatId");
            weaponId = Int(result, "weaponId");
            award = Long(result, "award");
        }
    }
}
