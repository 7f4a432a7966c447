/*
 * Turns a join message into a PlayerInfo through a static reader that needs only one player's JSON
 * object, not a whole message.
 */
using Newtonsoft.Json.Linq;

namespace Fish
{
    /// <summary>
    /// A player takes a seat: {"result": {"userId", "seatId", "gold", "weaponId", "maxWeaponId",
    /// "cannonId", "cannonLevel", "isFury", "lockFishId", "dressWing", "rareGuns": {"109": 1}, and in an
    /// arena "score" and "leftBullet"}}.
    /// </summary>
    public class MsgPlayerJoin : MsgBase
    {
        public PlayerInfo player;

        public MsgPlayerJoin(JObject obj)
        {
            player = Read((JObject)obj.GetValue("result"));
        }

        public static PlayerInfo Read(JObject o)
        {
            // Read is static, so it builds a plain MsgBase only to reach the instance readers
            // Long, Int and Bool.
            MsgBase reader = new MsgBase();
            PlayerInfo player = new PlayerInfo();
            player.userId = reader.Long(o, "userId");
            player.seatId = reader.Int(o, "seatId");
            player.gold = reader.Long(o, "gold");
            player.curWeapon = new PlayerInfo.WeaponInfo(reader.Int(o, "weaponId"));
            player.maxWeapon = new PlayerInfo.WeaponInfo(reader.Int(o, "maxWeaponId"));
            player.cannonId = reader.Int(o, "cannonId");
            player.cannonLevel = reader.Int(o, "cannonLevel");
            player.isFury = reader.Bool(o, "isFury");
            player.lockFishId = reader.Int(o, "lockFishId");
            player.dressWing = reader.Int(o, "dressWing");
            // Both arena values are read on every join; outside an arena they hold whatever Int
            // returns for an absent key.
            player.score = reader.Int(o, "score");
            player.leftBullet = reader.Int(o, "leftBullet");
            // Gun ids stay string keys, so {"109": 1} sets rareGunDict["109"] to 1. An absent
            // rareGuns leaves the dictionary as PlayerInfo created it.
            JObject rareGuns = o["rareGuns"] as JObject;
            if (rareGuns != null)
            {
                foreach (var gun in rareGuns)
                {
                    player.rareGunDict[gun.Key] = (int)gun.Value;
                }
            }
            return player;
        }
    }
}
