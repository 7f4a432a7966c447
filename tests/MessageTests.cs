/*
 * Feeds JSON lines to MsgDispatcher.Dispatch and checks how each message class reads them and what
 * its consumer does. Receive listens for the event named after the class, or for a given name,
 * dispatches the line, stops listening and returns the first event argument as the expected type.
 * Eq turns the read values into one space-joined string through Show, so a whole message is
 * checked in one comparison. The last tests cover the bag and diamond update, MsgBase's defaults
 * and how bad lines are dropped.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

namespace Fish.Tests
{
    // Server lines through MsgDispatcher.Dispatch, each message class out to its consumer.
    public class MessageTests
    {
        public MessageTests()
        {
            Boot.Start();
        }

        private static string Line(string json)
        {
            // Lets test lines be written with single quotes. Every single quote becomes a double
            // quote, so no value in these lines holds an apostrophe.
            return json.Replace('\'', '"');
        }

        // Dispatches the line (Dispatch never throws) and returns args[0] of the event raised: evt, or else the class's name.
        private static T Receive<T>(string json, string evt = null)
        {
            // The handler is attached before Dispatch and detached after it. The event must
            // therefore be raised during Dispatch, and no handler is left on EventCenter for the
            // next call. A line that raises nothing fails with the event name.
            object[] got = null;
            EventCenter.Handler handler = args => got = args;
            evt = evt ?? typeof(T).Name;
            EventCenter.Listen(evt, handler);
            MsgDispatcher.Dispatch(Line(json));
            EventCenter.Ignore(evt, handler);
            Assert.True(got != null, evt + " was not raised");
            return Assert.IsType<T>(got[0]);
        }

        // Compares values as text joined by spaces: lists as [a b], dictionary entries and items as id:count.
        private static void Eq(string expected, params object[] actual)
        {
            // Each actual value goes through Show and the results are joined by single spaces, so
            // an empty string leaves two spaces in a row.
            Assert.Equal(expected, string.Join(" ", actual.Select(Show)));
        }

        private static string Show(object v)
        {
            // Case order matters here. The item types come first, string comes before IEnumerable
            // because a string enumerates its chars, and IDictionary comes before IEnumerable so
            // dictionaries print as key:value. Numbers use the invariant culture, so 1.5 prints
            // with a dot.
            switch (v)
            {
                case null: return "null";
                case string s: return s;
                case MsgGiftItem g: return g._id + ":" + g._count;
                case MsgCommonItem c: return c.itemId + ":" + c.itemCount;
                case MonoPolyRewardItem m: return m.itemId + ":" + m.itemCount;
                case IDictionary d: return "[" + string.Join(" ", d.Keys.Cast<object>().Select(k => Show(k) + ":" + Show(d[k]))) + "]";
                case IEnumerable e: return "[" + string.Join(" ", e.Cast<object>().Select(Show)) + "]";
                default: return Convert.ToString(v, CultureInfo.InvariantCulture);
            }
        }

        [Fact]
        public void CannonUpgradeAndSwitch()
        {
            var info = Receive<MsgNewBatteryUpgradeInfo>("{'msgId':2126,'result':{'ret':{'new_batterys':[4202,4326,4209],'upgraded_levels':[1,3,1]," +
                "'consumes':[{'item:17100':[400]},{'item:17100':[2,100,200,650]},{}],'cur_battery':{'4326':80,'4202':1}}}}");
            var l = info.list;
            // item:17100 becomes 7100, and an empty consume gives 0. maxLevel is the length of the
            // consume list plus one: 1+1, 4+1 and 0+1. curCrgId and selLevel come from the first
            // cur_battery entry, 4326 with 80.
            Eq("[4202 4326 4209] [1 3 1] [7100 7100 0] [2 5 1] [2 100 200 650] 4326 80", l.Select(c => c.crgId), l.Select(c => c.curLevel),
                l.Select(c => c.consumeItemId), l.Select(c => c.maxLevel), l[1].consumes, info.curCrgId, info.selLevel);

            var up = Receive<MsgNewBatteryUpgradeBattery>("{'msgId':2127,'result':{'ret':{'batteryId':4202,'new_level':2}}}");
            Eq("4202 2", up.crgId, up.level);
            // When the reply has a code, the id and level stay 0 even though the line carries
            // them.
            up = Receive<MsgNewBatteryUpgradeBattery>("{'msgId':2127,'result':{'ret':{'code':3,'batteryId':4202,'new_level':2}}}");
            Eq("3 0 0", up.code, up.crgId, up.level);

            // Again the first cur_battery entry wins: 4209 at level 2, not 4202.
            var chg = Receive<MsgNewBatteryChangeBattery>("{'msgId':2128,'result':{'ret':{'cur_battery':{'4209':2,'4202':5}}}}");
            Eq("4209 2", chg.crgId, chg.level);
            // This class reads reason into code.
            var game = Receive<MsgNewBatteryChangeBatteryGame>("{'msgId':3010,'result':{'reason':4,'batteryId':4318,'level':6}}");
            Eq("4 4318 6", game.code, game.crgId, game.level);
            Eq("4326", Receive<MsgNewBattreryLevelUp>("{'msgId':2104,'result':{'rareGunId':4326}}").rareGunId);
            // Item ids lose 10000, so 10022 becomes 22, and user:chip becomes 101. In later tests
            // user:diamond gives 102 and user:coupon gives 103.
            Eq("[22:700 101:2]", Receive<MsgNewBattreryReward>("{'msgId':2103,'result':{'rewards':[{'itemId':'item:10022','count':700},{'itemId':'user:chip','count':2}]}}").rewards);
            var gun = Receive<MsgChangeGun>("{'msgId':3007,'result':{'seatId':3,'crgId':4202}}");
            Eq("3 4202", gun.seatId, gun.crgId);
        }

        [Fact]
        public void CannonGiftShopAndGiftStore()
        {
            // endTime is the second open_time value, 5000000000, which is larger than an int
            // holds. A reply with only a code yields an empty list rather than null.
            var p = Assert.Single(Receive<MsgCannonGiftList>("{'msgId':2140,'result':{'res':{'prodlist':[{'product_id':'box1','price':{'new':300},'open_time':[17,5000000000]," +
                "'wings':['item:13901'],'content':[{'name':'user:chip','count':1000},{'name':'item:13101','count':3}]}]}}}").products);
            Eq("box1 300 5000000000 [3901] [101:1000 3101:3]", p.prodId, p.newPrice, p.endTime, p.wings, p.items);
            Assert.Empty(Receive<MsgCannonGiftList>("{'msgId':2140,'result':{'code':1}}").products);

            // This class raises evt_gunbox_buy_product instead of its own name, and its rewards
            // get _evtId -1.
            var buy = Receive<MsgBuyProduct>("{'msgId':2141,'result':{'res':{'items':[{'name':'user:diamond','count':50},{'name':'item:13111','count':2}]}}}", "evt_gunbox_buy_product");
            Eq("[102:50 3111:2] -1", buy.rewards, buy.rewards[0]._evtId);
            Eq("[3102:4]", Receive<MsgOpenCannonGift>("{'msgId':2142,'result':{'res':{'rewards':[{'name':'item:13102','count':4}]}}}").rewards);
            Assert.Empty(Receive<MsgOpenCannonGift>("{'msgId':2142,'result':{'code':5}}").rewards);

            // Paid chips show gold, the four crystals one crystal icon, and counts are text.
            var store = Receive<MsgNewGiftStore>("{'msgId':2143,'result':{'gift_list':[{'productId':'d1','bought_count':1,'all_count':3,'limit_type':'perDay'," +
                "'tips':{'key':'k'},'price':600,'items':[{'itemId':'user:chip','count':15300},{'itemId':'item:13111','count':1},{'itemId':'item:13112','count':1}," +
                "{'itemId':'item:13104','count':1,'special':1},{'itemId':'item:13101','count':2}],'soldOut':1}," +
                "{'productId':'w1','limit_type':'perWeek','items':[{'itemId':'user:chip','count':5}]},{'productId':'m1','items':[]}]}}");
            var day = Assert.Single(store.dayLists);
            // title 2 is all_count 3 less bought_count 1. 15300 shows as 1.5万, and the item with
            // special 1 is the only one flagged.
            Eq("d1 2 k True [gift_icon_gold icon_crystal icon_fury_none icon_lock] [1.5万 1 1 2] [False False True False]", day.prodId, day.title, day.tips,
                day.soldOut, day.items.Select(i => i.icon), day.items.Select(i => i.count), day.items.Select(i => i.special));
            var week = Assert.Single(store.weekLists);
            // A missing tips reads as null and a missing soldOut as false. A gift without
            // limit_type lands in the month list.
            Eq("icon_gold null False [m1]", week.items[0].icon, week.tips, week.soldOut, store.monthLists.Select(m => m.prodId));

            Eq("[103:3]", Receive<MsgNewGiftStoreReward>("{'msgId':2144,'result':{'rwd':[{'name':'user:coupon','count':3}]}}").rewards);
            // An empty result gives an empty list.
            Assert.Empty(Receive<MsgNewGiftStoreReward>("{'msgId':2144,'result':{}}").rewards);
        }

        [Fact]
        public void NewbieRoomLottery()
        {
            try
            {
                // The expected values below hold with this roomId, and finally puts 0 back even
                // when an assert fails.
                Game.roomId = 430021234;
                var info = Receive<MsgNewBieRewardInfo>("{'msgId':2131,'result':{'rooms_order':[43001,43002,43003],'info':{'43001':{'cost_chip':100," +
                    "'cost_chip_conf':[100,200,300],'lottery_count':1,'fowfmpqfts':[12,14.5,16]},'43002':{'cost_chip_conf':[500],'fowfmpqfts':[30]}," +
                    "'43003':{'cost_chip_conf':[900],'fowfmpqfts':[40]}},'fowfmpqft':20.5,'end_time':5000000000,'show_type':2}}");
                // rewardNum comes from fowfmpqft and rewardType from show_type.
                Eq("True False 0 20.5 5000000000 2", info.isShow, info.isLastRoom, info.curRoomLotteryCount, info.rewardNum, info.endTime, info.rewardType);
                // Rooms up to the current one count, and the first unfinished one gives the costs.
                Eq("3 1 100 [100 200 300] [12 14.5 16]", info.leftLotteryCount, info.lotteryCount, info.costChip, info.costChipConfig, info.rewardConfig);

                Game.roomId = 430031234;
                // With no info, isShow is false, the count is 0 and costChipConfig is null. With
                // this roomId and 43003 last in rooms_order, isLastRoom is true.
                info = Receive<MsgNewBieRewardInfo>("{'msgId':2131,'result':{'rooms_order':[43001,43003],'info':{}}}");
                Eq("False True 0 null", info.isShow, info.isLastRoom, info.leftLotteryCount, info.costChipConfig);
            }
            finally
            {
                Game.roomId = 0;
            }
            var lottery = Receive<MsgNewBieRewardLottery>("{'msgId':2132,'result':{'userId':38949,'rwd':10.5}}");
            Eq("38949 10.5", lottery.userId, lottery.rwd);
            var huanqu = Receive<MsgNewBieRewardHuanqu>("{'msgId':2133,'result':{'userId':38949,'code':2}}");
            Eq("38949 2", huanqu.userId, huanqu.code);
        }

        [Fact]
        public void Monopoly()
        {
            try
            {
                // On the last mission a mission step also adds the two final rewards to the mission prize.
                MonopolyData.missionId = 1;
                MonopolyData.mission_rewards = new List<List<MonoPolyRewardItem>> { new List<MonoPolyRewardItem>() };
                MonopolyData.finalRewards = new List<MonoPolyRewardItem> { new MonoPolyRewardItem(), new MonoPolyRewardItem() };
                var move = Receive<MsgMonopolyMove>("{'msgId':2150,'result':{'move_result':{'spin_num':3,'lottery_count':2,'mission_prize':[{'name':'item:13102','count':1}]," +
                    "'move_path_list':[1,2,3],'move_reward_list':[{'type':'empty'},{'type':'common','reward':[{'name':'user:chip','count':500}]},{'type':'ratio','reward':1.5}," +
                    "{'type':'mission','reward':[{'name':'item:13101','count':2}]},{'type':'common','reward':[{'name':'user:diamond','count':5}]}]}}}");
                // The empty step gives no items. The common steps list their rewards, the ratio
                // step gives one blank item with addition 1.5, and the mission step gives its
                // reward. mission_prize 3102:1 gains the two blank final rewards set above.
                var steps = move.move_rewards;
                // The type codes are common 0, ratio 1 and mission 2.
                Eq("3 2 [1 2 3] [3102:1 0:0 0:0] [[] [101:500] [0:0] [3101:2] [102:5]] [0 1 2 0] 1.5", move.spinNum, move.lottery_count, move.move_list,
                    move.cur_mission_prize, steps, steps.Skip(1).Select(s => s[0].type), steps[2][0].addition);
                // evtIds rise through the steps. The mission step gets evt + 1, the ratio step
                // takes none, and the common step after the mission gets evt + 4, so two ids lie
                // between them.
                int evt = steps[1][0].evtId;
                Assert.True(evt > 0);
                Eq($"{evt + 1} {evt + 4}", steps[3][0].evtId, steps[4][0].evtId);
            }
            finally
            {
                // Restores the shared MonopolyData statics whatever the asserts did.
                MonopolyData.missionId = 0;
                MonopolyData.mission_rewards = new List<List<MonoPolyRewardItem>>();
                MonopolyData.finalRewards = new List<MonoPolyRewardItem>();
            }

            // Claimable tasks first, then open ones, then rewarded; the first reward is shown.
            var tasks = Receive<MsgMonopolyGetTaskInfo>("{'msgId':2151,'result':{'quest_task_info':[" +
                "{'task_id':'a','rewarded':true,'reward_items':[{'name':'user:chip','count':100}]},{'task_id':'b','max_progress':5,'reward_items':[{'name':'item:13101','count':2}]}," +
                "{'task_id':'c','cur_progress':5,'max_progress':5,'reward_items':[{'name':'user:diamond','count':3},{'name':'user:chip','count':9}]}]}}",
                "monopoly_get_task_info").items;
            // c comes first because cur_progress equals max_progress, b is still open and a is
            // rewarded. The first rewards are a diamond, item 13101 and chips.
            Eq("[c b a] [icon_diamond icon_lock icon_gold] [3 2 100] [False False True]", tasks.Select(t => t.taskId), tasks.Select(t => t.itemIcon),
                tasks.Select(t => t.itemCount), tasks.Select(t => t.rewarded));

            Eq("[101:100 3111:1]", Receive<MsgMonopolyGetTaskReward>("{'msgId':2152,'result':{'reward_items':[{'name':'user:chip','count':100},{'name':'item:13111','count':1}]}}",
                "monopoly_get_task_reward").rewards);

            var daily = Receive<MsgMonopolyGetDailyReward>("{'msgId':2153,'result':{'reward':[{'name':'item:13101','count':2},{'name':'user:chip','count':10}]}}").items;
            // Daily rewards get consecutive evtIds above 0.
            Assert.True(daily[0].evtId > 0);
            Eq($"[3101:2 101:10] {daily[0].evtId + 1}", daily, daily[1].evtId);

            var notify = Receive<MsgMonopolyNotifyDailyReward>("{'msgId':2154,'result':{'totalCount':5,'leftSeconds':300,'recvFlag':true,'task_id':9," +
                "'reward':[{'name':'user:diamond','count':20}]}}", "monopoly_notify_daily_reward");
            Eq("5 300 True 9 [102:20]", notify.totalCount, notify.leftSeconds, notify.recvFlag, notify.task_id, notify.items);
        }

        [Fact]
        public void ChristmasEggBossSlotAndCardBook()
        {
            Eq("3", Receive<MsgChristmasBuyYuBi>("{'msgId':2160,'result':{'code':3}}").code);
            // Reads the nested info objects. A task without hasReward gives 0.
            var act = Receive<MsgChristmasEggActInfo>("{'msgId':2161,'result':{'info':{'Id':'egg_1','info':{'buyYubiLeftTimes':2,'endTime':200,'task':[{'id':4,'activeTaskGunLevel':30}]}}}}");
            var task = Assert.Single(act.info1.info2.Tasks);
            Eq("egg_1 2 200 4 30 0", act.info1.Id, act.info1.info2.buyYubiLeftTimes, act.info1.info2.endTime, task.Id, task.activeTaskGunLevel, task.hasReward);
            // Only the first reward counts: an item's kindId less 10000, or a currency's id.
            var egg = Receive<MsgChristmasEggGetReward>("{'msgId':2162,'result':{'eggIndex':2,'rewards':[{'type':'item','kindId':13100,'count':3},{'type':'asset','kindId':'user:chip','count':9}]}}");
            Eq("2 [3100:3]", egg.eggIndex, egg.rewards);
            // A reply without eggIndex still reads its first reward, and a diamond asset gives
            // 102.
            Eq("[102:8]", Receive<MsgChristmasEggGetReward>("{'msgId':2162,'result':{'rewards':[{'type':'asset','kindId':'user:diamond','count':8}]}}").rewards);

            var slot = Receive<MsgGetBossSlotRewards>("{'msgId':2170,'result':{'res':{'leftTimes':4,'rewardId':2,'reward':[" +
                "{'name':'user:chip','count':1000},{'name':'user:diamond','count':5},{'name':'item:13180','count':1}]}}}");
            // isArtifact is True for this list, which holds item 13180, and False for the ten pull
            // below, which has only 13101 and chips.
            Eq("4 2 [101:1000 102:5 3180:1] True", slot.res.leftTimes, slot.res.rewardId, slot.rewards, slot.isArtifact);
            var ten = Receive<MsgGetBossSlotTenRewards>("{'msgId':2171,'result':{'res':{'leftTimes':1,'rewards':[{'name':'item:13101','count':1},{'name':'item:13101','count':2},{'name':'user:chip','count':50}]}}}");
            // The ten pull splits its rewards into parallel id and count lists, keeping their
            // order and the duplicates.
            Eq("1 [3101 3101 101] [1 2 50] False", ten.leftTimes, ten.rewardIds, ten.rewardCounts, ten.isArtifact);
            var left = Receive<MsgGetBossSlotLeftTimes>("{'msgId':3009,'result':{'seatId':2,'leftTimes':6,'code':1}}");
            Eq("2 6 1", left.seatId, left.leftTimes, left.code);

            var book = Receive<MsgCardBookInfo>("{'msgId':2180,'result':{'season_ver':3,'info':{'user_card_info':{'c1':2,'c2':'5'},'flash_card_lottery_info':{'f1':1}," +
                "'has_collected':{},'general_card_info':{'interval':60,'count':4}}}}");
            var bi = book.info;
            // An empty has_collected prints as [], and general_card_info supplies the interval and
            // the count.
            Eq("3 [c1:2 c2:5] [f1:1] [] 60 4", book.season_ver, bi.user_card_info, bi.flash_card_lottery_info, bi.has_collected, bi.general_card_info.interval, bi.general_card_info.count);
            var main = Receive<MsgCardBookMainInfo>("{'msgId':2181,'result':{'info':[{'season_ver':2,'own_count':10},{'season_ver':3,'is_current_season':1}]}}").info;
            // Missing own_count and is_current_season read as 0.
            Eq("[2 3] [10 0] [0 1]", main.Select(i => i.season_ver), main.Select(i => i.own_count), main.Select(i => i.is_current_season));
        }

        [Fact]
        public void MembershipActivityEmojiBindIdentityAndCertification()
        {
            // In this class user:coupon comes out as id 0 and item:10009 as 9. The ratio is read
            // from artifact_addition.
            var month = Receive<MsgMonthMemReward>("{'msgId':2119,'result':{'reward':[{'itemId':'user:chip','count':100},{'itemId':'item:10009','count':400}," +
                "{'itemId':'user:diamond','count':3},{'itemId':'user:coupon','count':1}],'artifact_addition':{'good_dynamic_id':'artifact:7004','ratio':110}}}");
            // The reward popup shows them sorted by id.
            Eq("[0:1 9:400 101:100 102:3] 110", month.rewards, month.artifactAddition.ratio);

            var act = Receive<MsgNewActivityUpdate>("{'msgId':2018,'result':{'action':'add','openNewAct':['equip_act','monopoly_act'],'gameId':21}}");
            Eq("add 21 [equip_act monopoly_act]", act.action, act.gameId, act.openNewAct);
            var emoji = Receive<MsgChatEmoji>("{'msgId':3008,'result':{'seatId':3,'msg':'e_01'}}");
            Eq("3 e_01", emoji.seatId, emoji.msg);
            // A missing msg reads as an empty string.
            Eq("", Receive<MsgChatEmoji>("{'msgId':3008,'result':{'seatId':1}}").msg);
            // Only checks that MsgBindUser is raised with the right type.
            Receive<MsgBindUser>("{'msgId':1006,'result':{'code':0}}");

            // This line carries its fields at the top level, not under result. is_adult is False
            // because the line has none, and month_pay_limit needs a long. A JSON null
            // login_limited_msg reads as an empty string, which shows as two spaces in a row.
            var id = Receive<MsgCheckIdentify>("{'msgId':1004,'verified':true,'citizen_id':'1101','age':20,'month_pay_limit':40000000000,'login_limited_msg':null,'tips':{'a':'x','b':3}}");
            Eq("True False 1101 20 40000000000  [a:x b:3]", id.verified, id.is_adult, id.citizen_id, id.age, id.month_pay_limit, id.login_limited_msg, id.tips);
            // No tips gives an empty dictionary, not null.
            Assert.Empty(Receive<MsgCheckIdentify>("{'msgId':1004}").tips);

            Eq("[101:100 102:2 103:3 3101:1]", Receive<MsgCertificationReward>("{'msgId':1005,'result':{'action':'cert','rwd':[{'name':'user:chip','count':100}," +
                "{'name':'user:diamond','count':2},{'name':'user:coupon','count':3},{'name':'item:13101','count':1}]}}").giftItems);
            // With a code, giftItems is null even though rwd is present.
            var cert = Receive<MsgCertificationReward>("{'msgId':1005,'result':{'code':2,'action':'cert','rwd':[{'name':'user:chip'}]}}");
            Eq("2 cert null", cert.code, cert.action, cert.giftItems);
        }

        [Fact]
        public void FireAndCatch()
        {
            // gold is absent and reads 0, while totalGold exceeds an int.
            var fire = Receive<MsgFireResponse>("{'msgId':3001,'bulletId':12,'totalGold':6000000000}");
            Eq("12 0 6000000000", fire.bulletId, fire.gold, fire.totalGold);
            var shot = Receive<MsgFireBroadcast>("{'msgId':3002,'seatId':2,'x':1.5,'y':-2.25,'gold':100}");
            Eq("2 1.5 -2.25 100", shot.seatId, shot.x, shot.y, shot.gold);
            // itemId 65535 carries the box id and is not an item.
            var ok = Receive<MsgCatchSuccess>("{'msgId':3003,'fishId':99,'dirx':0.5,'items':[{'itemId':1,'count':300},{'itemId':65535,'count':12},{'itemId':3101,'count':1}]}");
            Eq("99 0.5 12 [1:300 3101:1]", ok.fishId, ok.dirx, ok.boxId, ok.items);
            var failed = Receive<MsgCatchFailed>("{'msgId':3004,'reason':2,'fishId':99}");
            // bulletId is absent and reads 0.
            Eq("2 0 99", failed.reason, failed.bulletId, failed.fishId);

            // The gold (itemId 1) is copied onto the warheads 3106-3109 that follow it.
            var boss = Receive<MsgCatchBoss>("{'msgId':3005,'result':{'rounds':3,'awake_round':2,'wpId':4202,'is_carrier_ball':true," +
                "'gain':[{'name':'user:chip','count':9000,'itemId':1},{'count':1,'itemId':3106},{'count':2,'itemId':3101}]}}");
            // gain is the chip count of 9000. In items, the gold entry's own gain stays 0 and the
            // 3106 warhead's gain becomes 9000, while 3101 keeps 0.
            Eq("3 2 4202 True 9000 [1:9000 3106:1 3101:2] [0 9000 0]", boss.rounds, boss.awake_round, boss.weaponId, boss.isCarrierBall, boss.gain,
                boss.items, boss.items.Select(i => i.gain));

            var dragon = Receive<MsgFireDragonClean>("{'msgId':3006,'result':{'seatId':2,'catched':[5,6,7]}}");
            Eq("2 [5 6 7]", dragon.seatId, dragon.catched);
        }

        [Fact]
        public void AssetChangeUpdatesTheLocalPlayersBagAndDiamonds()
        {
            // Counts bag_item_change events during the updates, and the handler is removed in
            // finally.
            int changes = 0;
            EventCenter.Handler onChange = args => changes++;
            EventCenter.Listen("bag_item_change", onChange);
            try
            {
                HandlerPlayerProperty.inst.diamond = 0;
                // The bag reply sets the counts, with kindId 13111 read as item 3111.
                MsgDispatcher.Dispatch(Line("{'msgId':1001,'result':{'tabs':[{'items':[{'id':1,'kindId':13111,'count':4},{'id':2,'kindId':13101,'count':1}]}]}}"));
                Eq("4 1", Bag.inst.GetItemInfoById(3111).count, Bag.inst.GetItemInfoById(3101).count);

                // For the local userId 0, a count of 0 removes 3111, 13101 goes to 7, the new
                // 13112 appears with 3 and diamond becomes 250. changes is 1 after both lines, so
                // they raised bag_item_change once in total.
                MsgDispatcher.Dispatch(Line("{'msgId':1002,'result':{'userId':0,'ud':{'diamond':250},'itm':{'item:13111':0,'item:13101':7,'item:13112':3,'user:chip':5}}}"));
                Assert.Null(Bag.inst.GetItemInfoById(3111));
                Eq("7 3 250 1", Bag.inst.GetItemInfoById(3101).count, Bag.inst.GetItemInfoById(3112).count, HandlerPlayerProperty.inst.diamond, changes);

                // Another player's change, a ud without diamond (-1) and one without ud or itm change nothing.
                MsgDispatcher.Dispatch(Line("{'msgId':1002,'result':{'userId':99,'ud':{'diamond':1},'itm':{'item:13101':0}}}"));
                MsgDispatcher.Dispatch(Line("{'msgId':1002,'result':{'userId':0,'ud':{'chip':5}}}"));
                MsgDispatcher.Dispatch(Line("{'msgId':1002,'result':{'userId':0}}"));
                Eq("7 250 1", Bag.inst.GetItemInfoById(3101).count, HandlerPlayerProperty.inst.diamond, changes);
            }
            finally
            {
                EventCenter.Ignore("bag_item_change", onChange);
            }
            // MsgChg only reaches handlers, so its other defaults are read from the class itself.
            var chg = new MsgChg(JObject.Parse(Line("{'result':{'userId':0,'gd':{'level':3}}}")));
            // A missing ud stays null, missing fish_catch and gd.exp read -1, and level 3 is read.
            Eq("null -1 -1 3", chg.ud, chg.fish_catch, chg.gd.exp, chg.gd.level);
        }

        [Fact]
        public void MsgBaseHelpersGiveTheDefaultForMissingKeysNullObjectsAndJsonNull()
        {
            var b = new MsgBase();
            JObject o = JObject.Parse(Line("{'v':null,'i':7,'l':5000000000,'f':1.5,'b':true,'s':'x'}"));
            // Present values come through in their types, and 1.5 is read both as a float and as a
            // double.
            Eq("7 5000000000 1.5 1.5 True x", b.Int(o, "i", -1), b.Long(o, "l", -1), b.Float(o, "f", -1), b.Double(o, "f", -1), b.Bool(o, "b"), b.String(o, "s", "d"));
            // Three ways to lack a value: a missing key, a JSON null and a null object. Each gives
            // the default passed in, or 0, False and an empty string when no default is given.
            foreach (var (obj, key) in new[] { (o, "none"), (o, "v"), ((JObject)null, "i") })
            {
                Eq("-1 -1 -1 -1 True d", b.Int(obj, key, -1), b.Long(obj, key, -1), b.Float(obj, key, -1), b.Double(obj, key, -1), b.Bool(obj, key, true), b.String(obj, key, "d"));
                Eq("0 0 0 0 False ", b.Int(obj, key), b.Long(obj, key), b.Float(obj, key), b.Double(obj, key), b.Bool(obj, key), b.String(obj, key));
            }
        }

        [Fact]
        public void BadLinesAreDroppedAndTheNextLineIsHandled()
        {
            var logged = new List<string>();
            // Captures every log line with its type. The assert below keeps only the dispatcher's
            // lines.
            Application.LogCallback onLog = (text, stack, type) => { lock (logged) logged.Add(type + " " + text); };
            Application.logMessageReceived += onLog;
            // Not JSON, an unknown id, no id, and a known id the class can't read.
            foreach (string line in new[] { "not json", "{'msgId':9999}", "{'result':{}}", "{'msgId':3006}" })
            {
                MsgDispatcher.Dispatch(Line(line));
            }
            Application.logMessageReceived -= onLog;
            // Bad JSON, a missing msgId and a 3006 line without result are logged as errors that
            // echo the line, and the unknown id 9999 as a warning. The echoed text shows double
            // quotes because Line replaced them.
            Assert.Equal(new[] { "Error Message not handled: not json", "Warning Unknown message: {\"msgId\":9999}", "Error Message not handled: {\"result\":{}}",
                "Error Message not handled: {\"msgId\":3006}" }, logged.Where(t => t.Contains(" Message not") || t.Contains(" Unknown message")));
            // After the bad lines, the dispatcher still reads the next 3006 line.
            Eq("[9]", Receive<MsgFireDragonClean>("{'msgId':3006,'result':{'catched':[9]}}").catched);
        }
    }
}
