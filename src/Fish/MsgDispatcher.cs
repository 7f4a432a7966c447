/*
 * Each server line goes through a table of routes, filled once by the static constructor, that
 * maps a msgId to a parser with an optional handler and event name, or to a raw callback. Dispatch
 * parses the JSON, finds the route and builds the Msg object. It then runs the handler, which
 * copies the data into the game's singletons and statics, and only after that raises the
 * EventCenter event, so listeners read state that is already updated. Raw routes get the JObject
 * directly and raise no event. Any exception is logged and the line is dropped.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace Fish
{
    /// <summary>
    /// Turns each message from the game server, {"msgId": id, "result": {...}} (a few room messages
    /// carry their fields beside msgId instead), into its Msg class and hands it on: to the handler
    /// that takes it, if any, then as an EventCenter event with the message as args[0]. The event
    /// is the one its listeners wait for, or else the class's name.
    /// </summary>
    public static class MsgDispatcher
    {
        /// <summary>
        /// A route either has raw set, which Dispatch checks first and which skips parse, handler
        /// and event, or has parse with an optional handler and event name. Add and AddRaw each
        /// fill only one of these kinds.
        /// </summary>
        private class Route
        {
            /// <summary>
            /// Gets the whole message object, not just result, so each Msg class picks out its own
            /// fields.
            /// </summary>
            public Func<JObject, MsgBase> parse;
            /// <summary>
            /// When null, the class name is used instead: 2153 goes out as
            /// MsgMonopolyGetDailyReward, which is the event MonopolyTreasure listens for.
            /// </summary>
            public string evt;
            /// <summary>
            /// Runs before the event, mostly to copy the message into shared state.
            /// </summary>
            public Action<MsgBase> handler;
            /// <summary>
            /// For a consumer that reads the message itself.
            /// </summary>
            public Action<JObject> raw;
        }

        /// <summary>
        /// Keyed by msgId. A second registration for the same id replaces the first, because Add
        /// and AddRaw write through the indexer.
        /// </summary>
        private static Dictionary<int, Route> routes = new Dictionary<int, Route>();

        /// <summary>
        /// Runs once, before Dispatch is first used, so every route exists before any line arrives.
        /// The order of the Add calls matters only for a repeated id.
        /// </summary>
        static MsgDispatcher()
        {
            // Hall: the bag, assets, trade rules, identity.
            Add(1001, o => new MsgItemList(o), null, m => Bag.inst.SetBagInfo((MsgItemList)m));
            // The change goes to the player properties, the bag and the shark activity first.
            // item_info_chg fires after all three, so its listeners see updated totals, and
            // Dispatch then also raises MsgChg.
            Add(1002, o => new MsgChg(o), null, m =>
            {
                HandlerPlayerProperty.inst.ChangeData((MsgChg)m);
                Bag.inst.ChangeData((MsgChg)m);
                ActivityHuntShark.inst.ChangeData((MsgChg)m);
                EventCenter.Trigger("item_info_chg");
            });
            Add(1003, o => new MsgGameData(o), null, m =>
            {
                Bag.inst.SetGameData((MsgGameData)m);
                ActivityLuckyWheelModel.SetGameData((MsgGameData)m);
            });
            Add(1004, o => new MsgCheckIdentify(o), null, m => Certificate.inst.isCertification = ((MsgCheckIdentify)m).verified);
            Add(1005, o => new MsgCertificationReward(o));
            Add(1006, o => new MsgBindUser(o));
            // Listeners of bag_item_buy get only the result code; the full message still goes out
            // as MsgItemBuy.
            Add(1007, o => new MsgItemBuy(o), null, m => EventCenter.Trigger("bag_item_buy", ((MsgItemBuy)m).code));
            Add(1008, o => new MsgGameNotify(o), null, m => GameNotify.Inst.OnMsgGameNotify((MsgGameNotify)m));
            Add(1009, o => new MsgGameNotifyReport(o), null, m => GameNotify.Inst.OnMsgGameNotifyUpdate((MsgGameNotifyReport)m));
            Add(1010, o => new MsgUserInfo(o), null, m => Me.SetUserInfo((MsgUserInfo)m));
            // Activities.
            Add(2018, o => new MsgNewActivityUpdate(o), null, m => Hall.SetActivities((MsgNewActivityUpdate)m));
            Add(2103, o => new MsgNewBattreryReward(o));
            Add(2104, o => new MsgNewBattreryLevelUp(o));
            // Monthly member rewards show with their artifact bonus beside them; an empty list
            // shows nothing.
            Add(2119, o => new MsgMonthMemReward(o), null, m => ShowReward(((MsgMonthMemReward)m).rewards, ((MsgMonthMemReward)m).artifactAddition));
            Add(2126, o => new MsgNewBatteryUpgradeInfo(o));
            Add(2127, o => new MsgNewBatteryUpgradeBattery(o));
            Add(2128, o => new MsgNewBatteryChangeBattery(o));
            Add(2131, o => new MsgNewBieRewardInfo(o));
            Add(2132, o => new MsgNewBieRewardLottery(o));
            Add(2133, o => new MsgNewBieRewardHuanqu(o));
            Add(2140, o => new MsgCannonGiftList(o), null, m => CannonGift.SetProducts((MsgCannonGiftList)m));
            // A gift box bought or opened: its windows close on the event, and the rewards show.
            Add(2141, o => new MsgBuyProduct(o), null, m => GunboxReward(m, ((MsgBuyProduct)m).code, ((MsgBuyProduct)m).rewards));
            Add(2142, o => new MsgOpenCannonGift(o), null, m => GunboxReward(m, ((MsgOpenCannonGift)m).code, ((MsgOpenCannonGift)m).rewards));
            Add(2143, o => new MsgNewGiftStore(o), null, m => ShopData.inst.SetGiftStore((MsgNewGiftStore)m));
            Add(2144, o => new MsgNewGiftStoreReward(o), null, m => ShowReward(((MsgNewGiftStoreReward)m).rewards));
            Add(2145, o => new MsgStoreProducts(o), null, m => ShopData.inst.SetProducts((MsgStoreProducts)m));
            // Event only: no handler stores it, and it goes out as shop_theme_addition.
            Add(2146, o => new MsgShopThemeAddition(o), "shop_theme_addition");
            // The move is stored before evt_monopoly_item_change fires, and both come before the
            // MsgMonopolyMove event.
            Add(2150, o => new MsgMonopolyMove(o), null, m =>
            {
                MonopolyData.SetMove((MsgMonopolyMove)m);
                EventCenter.Trigger("evt_monopoly_item_change");
            });
            Add(2151, o => new MsgMonopolyGetTaskInfo(o), "monopoly_get_task_info");
            Add(2152, o => new MsgMonopolyGetTaskReward(o), "monopoly_get_task_reward");
            // No handler here. MonopolyTreasure marks the reward taken when it hears
            // MsgMonopolyGetDailyReward with code 0.
            Add(2153, o => new MsgMonopolyGetDailyReward(o));
            // For 2154 to 2156 the MonopolyData setter runs before the named event fires, so a
            // listener already finds the data stored.
            Add(2154, o => new MsgMonopolyNotifyDailyReward(o), "monopoly_notify_daily_reward", m => MonopolyData.SetDailyReward((MsgMonopolyNotifyDailyReward)m));
            Add(2155, o => new MsgMonopolyMap(o), "evt_monopoly_map", m => MonopolyData.SetMap((MsgMonopolyMap)m));
            Add(2156, o => new MsgMonopolyInfo(o), "evt_monopoly_info", m => MonopolyData.SetInfo((MsgMonopolyInfo)m));
            Add(2160, o => new MsgChristmasBuyYuBi(o));
            Add(2161, o => new MsgChristmasEggActInfo(o));
            Add(2162, o => new MsgChristmasEggGetReward(o));
            Add(2170, o => new MsgGetBossSlotRewards(o));
            Add(2171, o => new MsgGetBossSlotTenRewards(o));
            Add(2180, o => new MsgCardBookInfo(o));
            Add(2181, o => new MsgCardBookMainInfo(o));
            // The bankruptcy subsidy.
            Add(2210, o => new MsgBenefitsUseUp(o), null, m => Benefit.inst.HandleBenefitUseUpMsg((MsgBenefitsUseUp)m));
            Add(2211, o => new MsgBenefitsCountDown(o), null, m => Benefit.inst.HandleBenefitCountDownMsg((MsgBenefitsCountDown)m));
            Add(2212, o => new MsgBenefitsYesterday(o), null, m => Benefit.inst.HandleBenefitYestodayMsg((MsgBenefitsYesterday)m));
            Add(2213, o => new MsgBenefitsGet(o), null, m => Benefit.inst.HandleBenefitGetMsg((MsgBenefitsGet)m));
            Add(2214, o => new MsgBenefitsLeftTime(o), null, m => Benefit.inst.HandleBenefitTimesLeftMsg((MsgBenefitsLeftTime)m));
            // Activity data.
            Add(2220, o => new MsgSeckillingRank(o), null, m =>
            {
                ActivityHuntShark.inst.heros = ((MsgSeckillingRank)m).heros;
                ActivityHuntShark.inst.heroItems = ((MsgSeckillingRank)m).rewards;
            });
            Add(2221, o => new MsgGrowUpFund(o), null, m =>
            {
                MsgGrowUpFund fund = (MsgGrowUpFund)m;
                ActivityGrowthBigGift.inst.isUnlock = fund.isUnlock;
                ActivityGrowthBigGift.inst.gunUpReward = fund.gunUpReward;
                ActivityGrowthBigGift.inst.growUpFundReward = fund.growUpFundReward;
            });
            Add(2222, o => new MsgGetArtifactInfo(o), null, m =>
            {
                MsgGetArtifactInfo info = (MsgGetArtifactInfo)m;
                ArtifactData.items = info.items;
                ArtifactData.reward_addition = info.reward_addition;
                ArtifactData.buy_addition = info.buy_addition;
            });
            // Rating: the store page to rate on opens; a suggestion's reply thanks the player.
            AddRaw(2230, o => Application.OpenURL((string)o["result"]["url"]));
            // Raw routes build no Msg and raise no event. This one clears the flag before showing
            // the box, so only the first reply after Rating sets the flag shows the thanks; later
            // replies do nothing.
            AddRaw(2231, o =>
            {
                if (Rating.showMessageBox)
                {
                    Rating.showMessageBox = false;
                    MessageBox.Inst.Show("感谢您的宝贵建议！");
                }
            });
            // Hatching.
            Add(2200, o => new MsgHatchStaticInfo(o), null, m => Hatch.Instance.SetStaticInfo((MsgHatchStaticInfo)m));
            Add(2201, o => new MsgHatchTotalInfo(o), "hatch_total_info", m => Hatch.Instance.SetTotalInfo((MsgHatchTotalInfo)m));
            // All of 2202 to 2206 parse to MsgHatchResult and share that event name, so only the
            // events raised by the handlers tell the actions apart. Here both events fire, in the
            // listed order, only on code 0.
            Add(2202, o => new MsgHatchResult(o), null, m => HatchReply((MsgHatchResult)m, "hatch_on_hatch_start", "hatch_update_egg_list "));
            Add(2203, o => new MsgHatchResult(o), null, m =>
            {
                MsgHatchResult hatch = (MsgHatchResult)m;
                if (hatch.code == 0)
                {
                    // Only a success passes the multiplier, rewards and egg id on to
                    // hatch_get_hatch_reward.
                    EventCenter.Trigger("hatch_get_hatch_reward", hatch.mult, hatch.rewards, hatch.eggId);
                }
            });
            Add(2204, o => new MsgHatchResult(o), null, m => HatchReply((MsgHatchResult)m, "hatch_unclock_position "));
            // hatch_synthesize_success fires on failure too, with false as its first argument.
            Add(2205, o => new MsgHatchResult(o), null, m => EventCenter.Trigger("hatch_synthesize_success", ((MsgHatchResult)m).code == 0, ((MsgHatchResult)m).eggId));
            // The code isn't checked here; a reply with no rewards simply shows no popup.
            Add(2206, o => new MsgHatchResult(o), null, m => ShowReward(((MsgHatchResult)m).rewards));
            Add(2190, o => new MsgGetShareInfo(o), null, m => ShareMgr.inst.OnMsgGetShareInfo((MsgGetShareInfo)m));
            // The push gift model reads these three messages itself, straight from the JSON.
            AddRaw(2191, o => ActivityPushGiftModel.inst.HandleGiftInfoMessage(o));
            AddRaw(2192, o => ActivityPushGiftModel.inst.HandleGetGiftMessage(o));
            AddRaw(2193, o => ActivityPushGiftModel.inst.HandlePushNoticeInfoMessage(o));
            // Room.
            Add(3001, o => new MsgFireResponse(o));
            Add(3002, o => new MsgFireBroadcast(o));
            Add(3003, o => new MsgCatchSuccess(o));
            Add(3004, o => new MsgCatchFailed(o));
            Add(3005, o => new MsgCatchBoss(o));
            Add(3006, o => new MsgFireDragonClean(o));
            Add(3007, o => new MsgChangeGun(o));
            Add(3008, o => new MsgChatEmoji(o));
            Add(3009, o => new MsgGetBossSlotLeftTimes(o));
            Add(3010, o => new MsgNewBatteryChangeBatteryGame(o));
            // The room's own messages go to the room's view while it lives (GameView), a boss's to
            // its effect.
            Add(3011, o => new MsgEnterRoom(o), null, m => Game.Enter((MsgEnterRoom)m));
            Add(3012, o => new MsgPlayerJoin(o));
            Add(3013, o => new MsgFishAdd(o));
            Add(3014, o => new MsgFury(o));
            Add(3015, o => new MsgLockFish(o));
            Add(3016, o => new MsgFreeze(o));
            Add(3017, o => new MsgGodOfWealthUp(o), null, m =>
            {
                MsgGodOfWealthUp up = (MsgGodOfWealthUp)m;
                // Level and value are kept on Handler.inst; maxValue travels only in the event.
                Handler.inst.goldOfWealthLevel = up.level;
                Handler.inst.goldOfWealthValue = up.value;
                EventCenter.Trigger("god_of_wealth_up", up.level, up.value, up.maxValue);
            });
            Add(3018, o => new MsgWeaponUnlock(o));
            Add(3019, o => new MsgDressWing(o), null, m =>
            {
                MsgDressWing dress = (MsgDressWing)m;
                // Only the local player's wing and auto-lock are stored. Every player's change is
                // still announced with its user id.
                if (dress.userId == Me.userId)
                {
                    Wing.inst.dressedWingId = dress.wingId;
                    Wing.inst.autoLock = dress.autoLock;
                }
                EventCenter.Trigger("wing_dress", dress.userId, dress.wingId);
            });
            Add(3020, o => new MsgBossRound(o), null, m =>
            {
                MsgBossRound round = (MsgBossRound)m;
                // The event gets the fields unpacked, with the fishes map keyed by fish id.
                EventCenter.Trigger("boss_catch_round", round.fishId, round.seatId, round.gain, round.fishes);
            });
            Add(3021, o => new MsgBossEvent(o), null, m => EventCenter.Trigger("boss_event", ((MsgBossEvent)m).evt));
            // Super weapons: the room starts each; the player's own laser fired itself already.
            Add(3022, o => new MsgSkillBegin(o));
            Add(3023, o => new MsgSkillFire(o), null, m =>
            {
                MsgSkillFire fire = (MsgSkillFire)m;
                // Any skill that isn't a laser goes out as nbomb_fire with the raw percent. A
                // laser from another seat first has its percent turned into a UI position.
                if (!MsgSkillBegin.IsLaser(fire.skillId))
                {
                    EventCenter.Trigger("nbomb_fire", fire.seatId, fire.percent);
                }
                else if (fire.seatId != Game.seatId)
                {
                    EventCenter.Trigger("laser_fire", fire.seatId, Position.Percent2ValueUI(fire.percent.x, fire.percent.y), fire.skillId);
                }
            });
            Add(3024, o => new MsgSkillGain(o), null, m =>
            {
                MsgSkillGain end = (MsgSkillGain)m;
                if (MsgSkillBegin.IsLaser(end.skillId))
                {
                    // The laser's gain is cast to int for laser_end; the bomb's gain goes to
                    // nbomb_explode as it came.
                    EventCenter.Trigger("laser_end", end.seatId, (int)end.gain);
                }
                else
                {
                    EventCenter.Trigger("nbomb_explode", end.seatId, end.gain);
                }
            });
            // The arena: its lobby data, then the match's own messages to the room.
            Add(3030, o => new MsgArenaList(o), null, m => Arena.inst.matchList = ((MsgArenaList)m).rooms);
            Add(3031, o => new MsgArenaInfo(o), null, m =>
            {
                // The whole reply is kept, and its score and rewarded flag are also copied out,
                // the score into a static.
                Arena.inst.arenaInfo = (MsgArenaInfo)m;
                Arena.arenaTaskScore = Arena.inst.arenaInfo.taskScore;
                Arena.inst.isArenaTaskRewardEnd = Arena.inst.arenaInfo.taskRewarded;
            });
            Add(3032, o => new MsgArenaRewardList(o), null, m => Arena.inst.matchRewardInfo = (MsgArenaRewardList)m);
            Add(3033, o => new MsgArenaSync(o));
            Add(3034, o => new MsgArenaNearlyEnd(o));
            Add(3035, o => new MsgArenaMatchResult(o));
            Add(3025, o => new MsgRuLaiShenZhangBurst(o), null, m =>
            {
                MsgRuLaiShenZhangBurst burst = (MsgRuLaiShenZhangBurst)m;
                // The third argument is always 0 here.
                EventCenter.Trigger("rulaishenzhang_burst", burst.fishes, burst.seatId, 0, burst.weaponId);
            });
        }

        /// <summary>
        /// A hatch action that went through raises its events.
        /// </summary>
        private static void HatchReply(MsgHatchResult msg, params string[] events)
        {
            // A nonzero code triggers nothing here, so only Dispatch's class-name event goes out.
            if (msg.code == 0)
            {
                foreach (string evt in events)
                {
                    EventCenter.Trigger(evt);
                }
            }
        }

        /// <summary>
        /// A failed reply leaves the windows open.
        /// </summary>
        private static void GunboxReward(MsgBase msg, int code, List<MsgGiftItem> rewards)
        {
            if (code == 0)
            {
                // The whole message goes with the event, so a listener can tell a purchase
                // (MsgBuyProduct) from an opening (MsgOpenCannonGift) by its type.
                EventCenter.Trigger("evt_gunbox_buy_product", msg);
                ShowReward(rewards);
            }
        }

        /// <summary>
        /// A reply that grants nothing (a failure code) shows no popup.
        /// </summary>
        private static void ShowReward(List<MsgGiftItem> rewards, MsgArtifactAddition artifactAddition = null)
        {
            // Count is read directly, so a null list throws into Dispatch's catch and the
            // message's event is not raised.
            if (rewards.Count > 0)
            {
                GameReward.Inst.ShowReward(rewards, artifactAddition);
            }
        }

        private static void Add(int msgId, Func<JObject, MsgBase> parse, string evt = null, Action<MsgBase> handler = null)
        {
            // Leaves raw null, so Dispatch takes the parse path.
            routes[msgId] = new Route() { parse = parse, evt = evt, handler = handler };
        }

        private static void AddRaw(int msgId, Action<JObject> raw)
        {
            // Only raw is set; Dispatch returns right after calling it.
            routes[msgId] = new Route() { raw = raw };
        }

        /// <summary>
        /// A message that can't be read is reported and dropped; the next one goes on.
        /// </summary>
        public static void Dispatch(string line)
        {
            try
            {
                // Text that isn't JSON, or a line with no msgId, throws here and ends up in the
                // catch.
                JObject obj = JObject.Parse(line);
                Route route;
                if (!routes.TryGetValue((int)obj["msgId"], out route))
                {
                    // An unknown id only logs a warning, not an error.
                    Debug.LogWarning("Unknown message: " + line);
                    return;
                }
                // Raw is checked first, so a raw route never needs parse.
                if (route.raw != null)
                {
                    route.raw(obj);
                    return;
                }
                // If parsing fails, neither the handler nor the event runs.
                MsgBase msg = route.parse(obj);
                Debug.Log("Received " + msg.GetType().Name);
                if (route.handler != null)
                {
                    // If the handler throws, the event is never raised.
                    route.handler(msg);
                }
                // A route with a handler still raises its event: 1002 raises item_info_chg from
                // its handler and MsgChg here.
                EventCenter.Trigger(route.evt ?? msg.GetType().Name, msg);
            }
            catch (Exception e)
            {
                // Whatever a handler stored before throwing stays stored; only the rest of this
                // line is abandoned.
                Debug.LogError("Message not handled: " + line);
                Debug.LogException(e);
            }
        }
    }
}
