using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace Fish
{
    /// <summary>
    /// Builds the requests to the game server: {"cmd": module, "params": {"action": action,
    /// "userId": ..., name: value, ...}}, and hands them to NetCenter.
    /// </summary>
    public static class NetSender
    {
        public class JObjectWrapper
        {
            public JObject jobj = new JObject();

            public void SetParam(string name, object value)
            {
                ((JObject)jobj["params"])[name] = value == null ? JValue.CreateNull() : JToken.FromObject(value);
            }
        }

        public static JObjectWrapper WrapFishMsg(string module, string action)
        {
            JObjectWrapper wrapper = new JObjectWrapper();
            wrapper.jobj["cmd"] = module;
            wrapper.jobj["params"] = new JObject();
            wrapper.SetParam("action", action);
            wrapper.SetParam("userId", Me.userId);
            return wrapper;
        }

        /// <summary>
        /// A request in the room: it names the room and the seat (-1, the player's own).
        /// </summary>
        public static JObjectWrapper WrapTableMsg(string cmd, string action, int seatId = -1)
        {
            JObjectWrapper wrapper = WrapFishMsg(cmd, action);
            wrapper.SetParam("roomId", Game.roomId);
            wrapper.SetParam("seatId", seatId == -1 ? Game.seatId : seatId);
            return wrapper;
        }

        /// <summary>
        /// keyValues are name/value pairs added to the params.
        /// </summary>
        public static void SendFishMsg(string module, string action, params object[] keyValues)
        {
            Send(WrapFishMsg(module, action), keyValues);
        }

        /// <summary>
        /// A request in the room for the seat (-1, the player's own), with name/value pairs.
        /// </summary>
        private static void SendTableMsg(string action, int seatId, params object[] keyValues)
        {
            Send(WrapTableMsg("game", action, seatId), keyValues);
        }

        private static void Send(JObjectWrapper wrapper, object[] keyValues)
        {
            for (int i = 0; i + 1 < keyValues.Length; i += 2)
            {
                wrapper.SetParam(keyValues[i].ToString(), keyValues[i + 1]);
            }
            NetCenter.Send(wrapper.jobj);
        }

        /// <summary>
        /// Wears a wing; the id is the server's kind id (item id + 10000).
        /// </summary>
        public static void SendDressWingMsg(int wingKindId)
        {
            SendFishMsg("game", "dress_wing", "wingId", wingKindId);
        }

        /// <summary>
        /// Locks the player's cannon on a fish.
        /// </summary>
        public static void LockFish(int fishId)
        {
            SendTableMsg("lock_fish", -1, "fishId", fishId);
        }

        /// <summary>
        /// A boss round struck: the fish it reaches, for the server to say which die
        /// (boss_catch_round).
        /// </summary>
        public static void BossExplode(int fishId, List<int> fishes, float roundTime, int seatId)
        {
            SendTableMsg("boss_explode", seatId, "fishId", fishId, "fishes", fishes, "roundTime", roundTime);
        }

        /// <summary>
        /// The player's laser fires towards the point (fractions of the screen).
        /// </summary>
        public static void LaserFire(Vector2 percent)
        {
            SendTableMsg("laser_fire", -1, "x", percent.x, "y", percent.y);
        }

        public static void LaserHitFish(int fishId)
        {
            SendTableMsg("laser_hit_fish", -1, "fishId", fishId);
        }

        /// <summary>
        /// The player's nuclear bomb flies to the point (fractions of the screen).
        /// </summary>
        public static void NbombFire(int skillId, Vector2 percent)
        {
            SendTableMsg("nbomb_fire", -1, "skillId", skillId, "x", percent.x, "y", percent.y);
        }

        /// <summary>
        /// The bomb blew up on the fish (the seat's own, or its robot's).
        /// </summary>
        public static void NbombExplode(int skillId, List<int> fishes, int seatId)
        {
            SendTableMsg("nbomb_explode", seatId, "skillId", skillId, "fishes", fishes);
        }

        /// <summary>
        /// The Buddha palm strikes the fish; the server answers with the burst.
        /// </summary>
        public static void RuLaiShenZhangFire(List<int> fishes, int seatId)
        {
            SendTableMsg("rulaishenzhang_fire", seatId, "fishes", fishes);
        }

        /// <summary>
        /// Claims a reward box.
        /// </summary>
        public static void GetSettleBox(int boxId)
        {
            SendFishMsg("game", "get_settle_box", "boxId", boxId);
        }

        public static void GetWingInfo()
        {
            SendFishMsg("game", "wing_info");
        }

        /// <summary>
        /// A request to the hall (game id 9999) rather than to this game.
        /// </summary>
        public static void SendHallMsg(string module, string action)
        {
            JObjectWrapper wrapper = WrapFishMsg(module, action);
            wrapper.SetParam("gameId", 9999);
            NetCenter.Send(wrapper.jobj);
        }

        /// <summary>
        /// Breaks 10 crystals of the kind down.
        /// </summary>
        public static void RequestResolve(int kindId)
        {
            SendFishMsg("item", "resolve", "itemId", kindId);
        }

        /// <summary>
        /// Combines 10 bombs into a super bomb.
        /// </summary>
        public static void ComboNbomb()
        {
            SendFishMsg("item", "combo_nbomb");
        }

        /// <summary>
        /// Combines 10 artifact fragments of the kind.
        /// </summary>
        public static void ComboArtifact(int kindId)
        {
            SendFishMsg("item", "combo_artifact", "itemId", kindId);
        }

        /// <summary>
        /// Equips a weapon item; the id is the weapon's serve id.
        /// </summary>
        public static void WeaponUseFromBag(int serveId)
        {
            SendFishMsg("item", "use_weapon", "serveId", serveId);
        }

        /// <summary>
        /// Opens a laser box; action names the box's kind.
        /// </summary>
        public static void BagUseLaserBox(string action, int itemId)
        {
            SendFishMsg("item", "use_laser_box", "box", action, "itemId", itemId + 10000);
        }

        /// <summary>
        /// Upgrades a cannon with an upgrade item.
        /// </summary>
        public static void BatteryUpgrade(int itemId, int batteryId)
        {
            SendFishMsg("game", "battery_upgrade", "itemId", itemId + 10000, "batteryId", batteryId);
        }

        /// <summary>
        /// Buys a product with conch.
        /// </summary>
        public static void OrderTransaction(string productId)
        {
            SendFishMsg("store", "order_transaction", "productId", productId);
        }

        /// <summary>
        /// Asks for the shop's products and the gift store.
        /// </summary>
        public static void SendNewShopData()
        {
            SendFishMsg("store", "shop_data");
        }

        public static void ChangeWeapon(int weaponId)
        {
            SendFishMsg("game", "change_weapon", "weaponId", weaponId);
        }

        public static void GetPushNoticeInfo()
        {
            SendFishMsg("game", "push_notice_info");
        }

        /// <summary>
        /// Asks what to share; the reply (MsgGetShareInfo) carries it back with the source.
        /// </summary>
        public static void SendShareInfo(string shareKey, string from, int bossId)
        {
            SendFishMsg("game", "share_info", "key", shareKey, "from", from, "bossId", bossId);
        }

        /// <summary>
        /// Logs a share.
        /// </summary>
        public static void ReportNotify(string shareKey)
        {
            SendFishMsg("game", "share_notify", "key", shareKey);
        }

        /// <summary>
        /// Claims the reward of a share.
        /// </summary>
        public static void SendShareReward(string shareKey)
        {
            SendFishMsg("game", "share_reward", "key", shareKey);
        }

        /// <summary>
        /// Asks for the dice tasks.
        /// </summary>
        public static void MonopolyGetTaskInfo()
        {
            SendFishMsg("game", "monopoly_quest_task_info");
        }

        /// <summary>
        /// Claims a dice task's reward; a null task id claims every claimable one.
        /// </summary>
        public static void MonopolyGetTaskReward(string taskId)
        {
            SendFishMsg("game", "monopoly_quest_task_reward", "task_id", taskId);
        }

        /// <summary>
        /// Asks for the ballinko heat progress; isOpen when its window opens.
        /// </summary>
        public static void SendBallInkoHeatProInfo(bool isOpen)
        {
            SendFishMsg("game", "ballinko_heat_pro_info", "isOpen", isOpen);
        }

        /// <summary>
        /// Asks for the hatching rules, then for the player's hatching.
        /// </summary>
        public static void GetHatchStaticInfo()
        {
            SendFishMsg("game", "hatch_static_info");
        }

        public static void GetHatchTotalInfo()
        {
            SendFishMsg("game", "hatch_total_info");
        }

        /// <summary>
        /// Puts an egg (kind id) into a hatch slot.
        /// </summary>
        public static void GetStartHatch(int position, int kindId)
        {
            SendFishMsg("game", "hatch_start", "position", position, "kindId", kindId);
        }

        /// <summary>
        /// Merges two eggs (kind ids).
        /// </summary>
        public static void GetHatchEggSynthesize(int kindId1, int kindId2)
        {
            SendFishMsg("game", "hatch_synthesize", "kindId1", kindId1, "kindId2", kindId2);
        }

        /// <summary>
        /// Unlocks the next hatch slot with conch.
        /// </summary>
        public static void GetHatchUnclockPosition()
        {
            SendFishMsg("game", "hatch_unlock_position");
        }

        public static void GetHatchTaskRewards(string taskId)
        {
            SendFishMsg("game", "hatch_task_reward", "taskId", taskId);
        }

        public static void SendUseWingBox(int kindId)
        {
            SendFishMsg("item", "use_wing_box", "itemId", kindId);
        }
    }
}
