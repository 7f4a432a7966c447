/*
 * Drives the boss fish through the message dispatcher and the frame loop, and checks the sounds,
 * effects, events and server requests that follow. Each test rebuilds the game with Boot.Start,
 * and the constructor and Dispose bracket it with listeners on the log and on "boss_end" so every
 * test can assert on them. EnterWithBoss, Catch and RoundReply build server messages from string
 * pieces, with single quotes standing in for double. A test then advances time with PlayerLoop.Run
 * or RunFrame before checking what is on screen, or what a TestServer took as a request or report.
 */
using System.Collections.Generic;
using System.Linq;
using FmodSound;
using LuaInterface;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

namespace Fish.Tests
{
    public class BossTests : System.IDisposable
    {
        /// <summary>
        /// Error and exception log lines caught during a test; most tests end by asserting this is
        /// empty.
        /// </summary>
        private readonly List<string> errors = new List<string>();
        /// <summary>
        /// The argument arrays of every "boss_end" event, so a test can require exactly one end and
        /// check its fish and resource ids.
        /// </summary>
        private readonly List<object[]> ends = new List<object[]>();
        /// <summary>
        /// Kept in a field because Dispose must pass this same delegate to EventCenter.Ignore to
        /// remove it.
        /// </summary>
        private readonly EventCenter.Handler recordEnd;

        public BossTests()
        {
            Boot.Start();
            // The played-sound list is static, so it is cleared here; otherwise a sound from an
            // earlier test would satisfy a later Assert.Contains.
            FmodSoundStudioEmitter.played.Clear();
            Application.logMessageReceived += RecordError;
            recordEnd = args => ends.Add(args);
            EventCenter.Listen("boss_end", recordEnd);
        }

        public void Dispose()
        {
            Application.logMessageReceived -= RecordError;
            EventCenter.Ignore("boss_end", recordEnd);
            // The game's state is static, so it is released and the handler replaced after each
            // test; without this, a boss event or listener from one test would carry into the
            // next.
            Game.Release();
            Handler.inst = new Handler();
        }

        private void RecordError(string condition, string stackTrace, LogType type)
        {
            // Warnings and plain logs are ignored; only errors and exceptions make a test fail.
            if (type == LogType.Error || type == LogType.Exception)
            {
                errors.Add(condition + stackTrace);
            }
        }

        /// <summary>
        /// The player on seat 0 (another on seat 1), the boss (fish 7) and two small fish.
        /// </summary>
        private static void EnterWithBoss(int bossResId)
        {
            // Both players reuse this tail, and its closing brace ends each player object, so the
            // two entries differ only in userId and seatId.
            string player = "'cannonId':108,'weaponId':2101,'maxWeaponId':2103,'gold':1000}";
            // The boss is fish 7 at x = 0, and the small fish 8 and 9 sit at x = 100 and x = -300,
            // so a test can tell which of them a round removes.
            Boot.Dispatch("{'msgId':3011,'result':{'roomId':1,'seatId':0,'time':100,'cannons':[108,125],'players':[{'userId':0,'seatId':0," + player
                + ",{'userId':9,'seatId':1," + player + "],'fishes':[" + Fish(7, bossResId, 0) + "," + Fish(8, 1101, 100) + "," + Fish(9, 1101, -300) + "]}}");
            // One frame so the fish and any entrance effects exist before the test goes on.
            PlayerLoop.RunFrame();
        }

        private static string Fish(int fishId, int resId, float x)
        {
            // All fish share path 2810 and enterTime 100, which is the room's time in
            // EnterWithBoss.
            return "{'fishId':" + fishId + ",'fishResId':" + resId + ",'pathId':2810,'enterTime':100,'x':" + x + ",'y':0}";
        }

        private static void Catch(int seatId, int rounds, int boxId = 0, bool ball = false, int fishId = 7)
        {
            // fFlg 3 with max_rounds equal to rounds; the gain carries 5000 gold and two items,
            // and later asserts expect 5000 in the big win and the float number.
            Boot.Dispatch("{'msgId':3005,'result':{'gameId':1,'seatId':" + seatId + ",'fId':" + fishId + ",'fFlg':3,'rounds':" + rounds + ",'awake_round':5,'max_rounds':" + rounds
                + ",'wpId':2101,'boxId':" + boxId + ",'is_carrier_ball':" + (ball ? "true" : "false")
                + ",'gain':[{'name':'gold','count':5000,'itemId':1},{'name':'laser','count':1,'itemId':3106},{'name':'wing','count':1,'itemId':3901}]}}");
        }

        /// <summary>
        /// Whether an object of the name stands under the root (Find would answer a placeholder's
        /// missing child with a blank one).
        /// </summary>
        private static bool Has(Transform root, string name)
        {
            return root.GetComponentsInChildren<Transform>().Any(t => t.name == name);
        }

        private static void RoundReply(long gain, int fishId)
        {
            // The reply always names boss 7 and seat 0, and credits the one killed fish with 20 of
            // item 1, so that fish leaves the screen.
            Boot.Dispatch("{'msgId':3020,'result':{'fishId':7,'seatId':0,'gain':" + gain + ",'fishes':{'" + fishId + "':[{'itemId':1,'count':20}]}}}");
        }

        [Fact]
        public void CaughtBossPlaysItsRoundsThenTheBigWinAndTheShare()
        {
            var held = new List<object[]>();
            var shares = new List<object[]>();
            EventCenter.Handler recordHeld = args => held.Add(args);
            EventCenter.Handler recordShare = args => shares.Add(args);
            // Records what the big win hands out when it finishes, and (next) the share offer made
            // afterwards.
            EventCenter.Listen(PropertyEvents.event_add_property_lua, recordHeld);
            EventCenter.Listen("evt_try_share", recordShare);
            using (TestServer server = new TestServer())
            {
                EnterWithBoss(1501);
                Catch(0, 1);
                // The boss event starts as soon as the catch is dispatched, before any frame runs.
                Assert.True(Game.isBossEvent);

                // Two rounds: each blast is reported once, with the fish in reach.
                PlayerLoop.Run(7.1f);
                JObject blast = server.Request("boss_explode");
                // The first blast names the boss and both small fish, since both are on screen.
                Assert.Equal(7, (int)blast["params"]["fishId"]);
                Assert.Equal(new[] { 8, 9 }, blast["params"]["fishes"].Select(f => (int)f));
                RoundReply(1200, 8);
                // The reply for fish 8 takes it off the screen, so only fish 9 is left for the
                // second blast.
                Assert.Equal(new[] { 9 }, GameView.inst.GetFishesInScreen().Select(f => f.fishId));
                PlayerLoop.Run(2.1f);
                GameEffectBossPanelRoundGain panel = UI.view.GetComponentInChildren<GameEffectBossPanelRoundGain>();
                Assert.Equal(Utils.GetGainNumberString(1200), panel.number.text);
                PlayerLoop.Run(1f);
                server.Request("boss_explode");
                // The counter reads "2" once the second blast has been requested.
                Assert.Equal("2", UI.view.GetComponentInChildren<GameEffectCounter>().number.text);
                RoundReply(800, 9);
                PlayerLoop.Run(2.1f);
                // The panel adds up the round gains: 1200 + 800 = 2000.
                Assert.Equal(Utils.GetGainNumberString(2000), panel.number.text);

                // The end: boss_end, the wing drops, the big win shows the gain and releases it,
                // the share is offered.
                for (int frame = 0; frame < 600 && ends.Count == 0; frame++)
                {
                    PlayerLoop.RunFrame();
                }
                Assert.Equal(new object[] { 7, 1501 }, ends.Single());
                Assert.False(Game.isBossEvent);
                Assert.Contains("linzhiling_chibang", FmodSoundStudioEmitter.played);
                PlayerLoop.Run(2.1f);
                GameEffectBigwin bigwin = UI.view.GetComponentInChildren<GameEffectBigwin>();
                // The big win shows the 5000 gold from the catch's gain, not the 2000 the rounds
                // added.
                Assert.Equal(Utils.GetGainNumberString(5000), bigwin.text.text);
                PlayerLoop.Run(8f);
                // Once the big win closes, the gain is handed out once as property 101 with a long
                // count of 5000, and the share is offered for fish 7.
                Assert.Equal(new object[] { 101, 5000L }, held.Single());
                Assert.Equal(new object[] { 7 }, shares.Single());
            }
            // Listeners are removed here, after the server block, and the error check comes last
            // so that errors logged during teardown count as well.
            EventCenter.Ignore(PropertyEvents.event_add_property_lua, recordHeld);
            EventCenter.Ignore("evt_try_share", recordShare);
            Assert.Empty(errors);
        }

        [Fact]
        public void AnotherSeatsCatchPlaysWithoutReportsOrBigWin()
        {
            using (TestServer server = new TestServer())
            {
                EnterWithBoss(1501);
                // Seat 1 is the other player; rounds 0 gives its catch no blast rounds.
                Catch(1, 0);
                PlayerLoop.Run(20f);
                // The wing_info request marks a point in the request order: the test expects it to
                // be the next request taken, so the other seat's catch must have sent nothing
                // before it.
                NetSender.GetWingInfo();
                Assert.Equal("wing_info", (string)server.Request()["params"]["action"]);
            }
            Assert.Single(ends);
            // The other seat's catch still ends the boss once, but shows no big win on this
            // screen.
            Assert.Null(UI.view.GetComponentInChildren<GameEffectBigwin>());
            Assert.Empty(errors);
        }

        /// <summary>
        /// Each row pairs a boss resource id with its round count and a sound that only its own
        /// ending plays; 1538 is expected to play 1540's sound.
        /// </summary>
        [Theory]
        [InlineData(1510, 0, "boss_1510_reward_wheel")]
        [InlineData(1525, 0, "boss_1525_bonus_last")]
        [InlineData(1526, 0, "boss_1526_bonus")]
        [InlineData(1537, 1, "boss_1537_bonus_last")]
        [InlineData(1539, 1, "boss_1539_bonus_last")]
        [InlineData(1541, 1, "boss_1541_bonus_last")]
        [InlineData(1538, 1, "boss_1540_bonus_ui_vs")]
        [InlineData(1540, 1, "boss_1540_bonus_ui_vs")]
        public void EachBossRunsItsTimelineToTheEnd(int bossResId, int rounds, string mark)
        {
            EnterWithBoss(bossResId);
            Catch(0, rounds);
            // Forty one-second steps cover the longest timeline. Replies go out at seconds 8 and
            // 14, and fishId = 8 + second / 14 gives 8 + 0 = 8, then 8 + 1 = 9, so each small fish
            // is killed once.
            for (int second = 0; second < 40; second++)
            {
                PlayerLoop.Run(1f);
                if (second == 8 || second == 14)
                {
                    RoundReply(1000, 8 + second / 14);
                }
            }
            Assert.Contains(mark, FmodSoundStudioEmitter.played);
            Assert.Equal(new object[] { 7, bossResId }, ends.Single());
            // The own seat's crocodile ends asking for a rating (the Android window, 3 s on).
            Assert.Equal(bossResId == 1538, Boot.Window<RatingMainAndroid>() != null);
            Assert.Empty(errors);
        }

        [Fact]
        public void GoldGodFullOfValueDiesTheSpecialWay()
        {
            EnterWithBoss(1512);
            // A value message with value equal to maxValue (5000 of 5000) sent before the catch;
            // with it, boss 1512 plays its special last sound and a big win.
            Boot.Dispatch("{'msgId':3017,'result':{'level':4,'value':5000,'maxValue':5000}}");
            Catch(0, 0);
            PlayerLoop.Run(20f);
            Assert.Contains("boss_1512_bonus_last", FmodSoundStudioEmitter.played);
            Assert.NotNull(UI.view.GetComponentInChildren<GameEffectBigwin>());
            Assert.Single(ends);
            Assert.False(Game.isBossEvent);
            Assert.Empty(errors);
        }

        [Fact]
        public void SummonBallOfOneRoundFliesToTheSeat()
        {
            EnterWithBoss(1501);
            // With the carrier ball flag set, the catch starts no boss event; the gain shows as a
            // float number and the carrier drop sound plays.
            Catch(0, 0, 0, true);
            Assert.False(Game.isBossEvent);
            PlayerLoop.Run(4f);
            GameEffectCarrierBallFloatNumber number = UI.view.GetComponentInChildren<GameEffectCarrierBallFloatNumber>();
            Assert.Equal(Utils.GetGainNumberString(5000), number.number.text);
            Assert.Contains("boss_carrier_drop", FmodSoundStudioEmitter.played);
            PlayerLoop.Run(6f);
            // After 4 + 6 seconds no boss effect is left on the view.
            Assert.Null(UI.view.GetComponentInChildren<GameEffectBossBase>());
            Assert.Empty(errors);
        }

        [Fact]
        public void ALostBossTakesItsEffectAlong()
        {
            EnterWithBoss(1501);
            Assert.NotNull(UI.view.GetComponentInChildren<GameEffectBossBase>());
            // Killing the boss fish directly removes its effect one frame later.
            GameView.inst.FishDie(7, FishDieBlendsReason.KILL, 0);
            PlayerLoop.RunFrame();
            Assert.Null(UI.view.GetComponentInChildren<GameEffectBossBase>());
            // A catch for a boss not on the screen starts nothing.
            Catch(0, 1);
            Assert.False(Game.isBossEvent);
        }

        [Fact]
        public void BossesEnterWithTheirBannerOrOwnEntranceUnlessABossEventRuns()
        {
            EnterWithBoss(1510);
            // A second boss, fish 17 of kind 1501, is added by a later fish message while boss
            // 1510 is already on screen.
            Boot.Dispatch("{'msgId':3013,'result':{'fishes':[" + Fish(17, 1501, 0) + "]}}");
            PlayerLoop.RunFrame();
            Transform upper = GameObject.FindGameObjectWithTag("EffectUpperRoot").transform;
            GameEffectBossComing banner = upper.GetComponentInChildren<GameEffectBossComing>();
            // The banner is named after boss 1510 and sits at the upper effect root. The test also
            // expects an object named phoenix_chuchang under that root, found with Has because
            // Find would not prove it exists.
            Assert.Equal("boss_coming_1510", banner.name);
            Assert.Equal(upper.position, banner.transform.position);
            Assert.True(Has(upper, "phoenix_chuchang"));
            PlayerLoop.Run(0.25f);
            // A quarter second in, the banner's alpha has started to fall; three seconds later the
            // banner is gone.
            Assert.True(banner.img.color.a < 1f, "alpha " + banner.img.color.a);
            PlayerLoop.Run(3f);
            Assert.Null(upper.GetComponentInChildren<GameEffectBossComing>());

            // Set by hand, so no catch is needed: while a boss event runs, an arriving boss gets
            // no banner.
            Game.isBossEvent = true;
            Boot.Dispatch("{'msgId':3013,'result':{'fishes':[" + Fish(18, 1512, 0) + "]}}");
            PlayerLoop.RunFrame();
            Assert.Null(upper.GetComponentInChildren<GameEffectBossComing>());
        }

        [Fact]
        public void ABossAfterACatchThatDoesNotKillMakesItsEntrance()
        {
            EnterWithBoss(1510);
            // fFlg 1, with no rounds or gain, unlike Catch's fFlg 3; three seconds later a new
            // boss still gets its banner, so this catch left no boss event blocking it.
            Boot.Dispatch("{'msgId':3005,'result':{'seatId':0,'fId':7,'fFlg':1}}");
            PlayerLoop.Run(3f);
            Boot.Dispatch("{'msgId':3013,'result':{'fishes':[" + Fish(17, 1525, 0) + "]}}");
            PlayerLoop.RunFrame();
            Assert.Equal("boss_coming_1525", GameObject.FindGameObjectWithTag("EffectUpperRoot").GetComponentInChildren<GameEffectBossComing>().name);
        }

        [Fact]
        public void TurtleEntranceExplodesLaterForAFreeze()
        {
            EnterWithBoss(1506);
            // The turtle's entrance is the first child of the upper effect root.
            Transform enter = GameObject.FindGameObjectWithTag("EffectUpperRoot").transform.GetChild(0);
            PlayerLoop.Run(1f);
            Boot.Dispatch("{'msgId':3016,'result':{'frozen':true}}");
            // Freezing stops the entrance animator at once (speed 0).
            Assert.Equal(0, enter.GetComponentInChildren<Animator>().speed);
            PlayerLoop.Run(5f);
            // The explosion is expected neither during the 1 + 5 seconds frozen nor right after;
            // only 9 seconds after the unfreeze does public_baozha01 appear, so the frozen time
            // pushes it back.
            Assert.False(Has(enter, "public_baozha01"));
            Boot.Dispatch("{'msgId':3016,'result':{'frozen':false}}");
            PlayerLoop.Run(9f);
            Assert.True(Has(enter, "public_baozha01"));
        }

        [Fact]
        public void KirinCutSceneEndsOnSkip()
        {
            // Background music is started first so the test can check that it is the only event
            // still playing after the cut scene.
            Audio.PlayMusic("bgm_farm1");
            var cgEnds = new List<object[]>();
            EventCenter.Handler record = args => cgEnds.Add(args);
            EventCenter.Listen("boss_cg_end", record);
            EnterWithBoss(1601);
            Assert.Contains("boss_coming_warning", FmodSoundStudioEmitter.played);
            PlayerLoop.Run(3f);
            GameEffectMotion motion = GameObject.Find("c_chuchang_qilinBOSS").GetComponent<GameEffectMotion>();
            Assert.Contains("boss_bg_1601", FmodSoundStudioEmitter.played);
            // Skipping the cut scene gives one "boss_cg_end", and the next frame removes the scene
            // object and leaves only bgm_farm1 playing.
            motion.OnClickSkip();
            PlayerLoop.RunFrame();
            EventCenter.Ignore("boss_cg_end", record);
            Assert.Single(cgEnds);
            Assert.Null(GameObject.Find("c_chuchang_qilinBOSS"));
            Assert.Equal(new[] { "bgm_farm1" }, FmodSoundStudioEmitter.playing.Select(e => e.eventName));
        }

        [Fact]
        public void ASettleBoxIsClaimedOnceAndOnlyWhenRegistered()
        {
            using (TestServer server = new TestServer())
            {
                EnterWithBoss(1601);
                // A second boss of the same kind, fish 17, so each seat can catch its own boss.
                Boot.Dispatch("{'msgId':3013,'result':{'fishes':[" + Fish(17, 1601, 0) + "]}}");
                PlayerLoop.RunFrame();
                // Seat 1 catches boss 7 with box 66, and seat 0 catches boss 17 with box 55; both
                // have zero rounds, so no boss event is left running.
                Catch(1, 0, 66);
                Catch(0, 0, 55, false, 17);
                Assert.False(Game.isBossEvent);
                PlayerLoop.RunFrame();
                // The release comes before the wing_info request, so any box claim it makes is
                // taken before that request and is picked up by the loop below.
                Game.Release();
                NetSender.GetWingInfo();
                var claims = new List<int>();
                // Requests are drained until the wing_info request, and the box id of every
                // get_settle_box among them is kept.
                for (JObject request = server.Request(); (string)request["params"]["action"] != "wing_info"; request = server.Request())
                {
                    if ((string)request["params"]["action"] == "get_settle_box")
                    {
                        claims.Add((int)request["params"]["boxId"]);
                    }
                }
                // Exactly one claim, for this seat's box 55; the other seat's box 66 is not
                // claimed.
                Assert.Equal(new[] { 55 }, claims);
            }
        }

        [Fact]
        public void LuaReadsAndSetsTheBigWin()
        {
            EnterWithBoss(1501);
            // A big win of 3000 is created directly, without a catch, so Lua can be run against
            // it.
            GameEffect.inst.BigWin(3000, 0);
            GameEffectBigwin bigwin = UI.view.GetComponentInChildren<GameEffectBigwin>();
            LuaState lua = Framework4Unity.Instance.luaState;
            // The Lua function reads gain before overwriting it and returns the old value, so C#
            // sees 3000 while the component now holds 4500, 3 and 4.
            long gain = lua.DoString<LuaFunction>("return function(b) local g = b.gain; b.gain = 4500; b.evtId = 3; b.boxId = 4; return g end")
                .Call(bigwin).Cast<long>().Single();
            Assert.Equal(3000, gain);
            Assert.Equal(4500, bigwin.gain);
            Assert.Equal(3, bigwin.evtId);
            Assert.Equal(4, bigwin.boxId);
            // The text field comes back to C# as the very same object, not a copy.
            Assert.Same(bigwin.text, lua.DoString<LuaFunction>("return function(b) return b.text end").Call(bigwin).Single());
        }
    }
}
