/*
 * Drives arena and lobby features end to end through the test host. The constructor boots the
 * client, and xUnit builds a new instance for each test, so every test starts fresh. Each test
 * then feeds server replies as JSON text through Boot.Dispatch and advances the game clock with
 * PlayerLoop.RunFrame or PlayerLoop.Run. It then checks the windows, shared data, events and
 * sounds that result. Outgoing requests are read back from a TestServer opened in a using block.
 * Dispose releases the game and replaces the shared Timers instance so the next test does not
 * start with this one's.
 */
using System.Collections.Generic;
using System.Linq;
using FmodSound;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Fish.Tests
{
    public class ArenaTests : System.IDisposable
    {
        public ArenaTests()
        {
            Boot.Start();
            // The played-sound list is static, so it is cleared here to make each test see only
            // the sounds it caused.
            FmodSoundStudioEmitter.played.Clear();
        }

        public void Dispose()
        {
            Game.Release();
            Timers.inst = new Timers();
        }

        private static void EnterArena()
        {
            // One player's fields after seatId, shared by both seats: 1000 gold, score 100 and 50
            // bullets left. The fragment carries its own closing brace, so it is pasted right
            // after each seatId value.
            string player = "'cannonId':108,'weaponId':2101,'maxWeaponId':2103,'gold':1000,'score':100,'leftBullet':50}";
            // The room reply puts the local user (userId 0) at seat 0 and userId 9 at seat 1 in an
            // arena room with no fishes. One frame is run after it, and the tests then look for
            // the arena view's parts.
            Boot.Dispatch("{'msgId':3011,'result':{'roomId':1,'seatId':0,'arena':true,'time':100,'cannons':[108],'players':[{'userId':0,'seatId':0," + player
                + ",{'userId':9,'seatId':1," + player + "],'fishes':[]}}");
            PlayerLoop.RunFrame();
        }

        private static ArenaEnd EndWithRank(int rank)
        {
            // An end-of-arena result with score 420, vipAdd 10 and the given rank. The window is
            // read at once, without running a frame.
            Boot.Dispatch("{'msgId':3035,'result':{'score':420,'totalScore':530,'topScore':900,'rank':" + rank + ",'vipAdd':10,'weaponAdd':5,'artifactAdd':0}}");
            return Boot.Window<ArenaEnd>();
        }

        [Fact]
        public void ArenaEndShowsTheResultAndTheRankBandsRewardThenGoesToTheLobby()
        {
            EnterArena();
            ArenaEnd end = EndWithRank(7);
            Assert.Equal("420", end.score.text);
            // vipAdd 10 is shown as a percentage, and rank 7 falls in the band whose reward is x10
            // with the big purple crystal icon.
            Assert.Equal("10%", end.vipAdd.text);
            Assert.Equal("7", end.rank.text);
            Assert.Equal("x10", end.rewardNum.text);
            Assert.Equal("icon_crystal_purple_big", end.rewardIcon.sprite.name);
            end.OnBtnClose();
            PlayerLoop.RunFrame();
            Assert.Equal(0, Game.roomId);
            Assert.Null(GameView.inst);
            Assert.Equal("lobby", SceneManager.GetActiveScene().name);
            Assert.Null(Boot.Window<ArenaEnd>());
        }

        /// <summary>
        /// Ranks 2, 50 and 100 each land in a different band (x500, x5, x2), and rank 101 is
        /// expected to show x1000.
        /// </summary>
        [Theory]
        [InlineData(2, "x500")]
        [InlineData(50, "x5")]
        [InlineData(100, "x2")]
        [InlineData(101, "x1000")]
        public void RankBandsPickTheirRows(int rank, string reward)
        {
            EnterArena();
            Assert.Equal(reward, EndWithRank(rank).rewardNum.text);
        }

        [Fact]
        public void SeatPanelsFollowShotsAndSyncsAndTheNoticesComeAndGo()
        {
            EnterArena();
            // Entering the arena plays the title animation on the arena panel.
            Assert.Equal("treasure_title_show", UI.view.GetComponentInChildren<ArenaGame>().ani.lastPlayed);
            ArenaPlayerProperties[] panels = UI.view.GetComponentsInChildren<ArenaPlayerProperties>();
            // The panels are taken in the order they are found under the view: the first is the
            // local seat 0, the second is seat 1. Seat 1's panel sits at the UI position for seat
            // 1 as seen from the local seat.
            ArenaPlayerProperties mine = panels[0];
            ArenaPlayerProperties other = panels[1];
            Assert.Equal(Position.GetPropertyPositionUI(Position.GetRelativeSeat(1)), (Vector2)other.transform.localPosition);
            Assert.Equal("50", mine.Text_Bullet.text);

            // A shot by the local user takes one bullet off the local panel only: 50 becomes 49,
            // while seat 1 stays at 50.
            Boot.Dispatch("{'msgId':3001,'reason':0,'bulletId':1,'weaponId':2101,'gold':1,'totalGold':999}");
            Assert.Equal("49", mine.Text_Bullet.text);
            Assert.Equal("50", other.Text_Bullet.text);
            // A sync for seat 1 sets that panel's score and bullets (300 and 20) and leaves the
            // local score at 100.
            Boot.Dispatch("{'msgId':3033,'result':{'seatId':1,'score':300,'bullet':20}}");
            Assert.Equal("300", other.Text_Score.text);
            Assert.Equal("20", other.Text_Bullet.text);
            Assert.Equal("100", mine.Text_Score.text);

            // A local sync with 0 bullets brings up the bullets-used-up notice, and the two-minute
            // warning shows 2. A frame is run before either is looked for.
            Boot.Dispatch("{'msgId':3033,'result':{'seatId':0,'score':180,'bullet':0}}");
            Boot.Dispatch("{'msgId':3034,'result':{'minute':2}}");
            PlayerLoop.RunFrame();
            // The local sync's score, 180, becomes the shared arena score.
            Assert.Equal(180, Arena.arenaScore);
            Assert.NotNull(UI.view.GetComponentInChildren<ArenaBulletUseUp>());
            Assert.Equal("2", UI.view.GetComponentInChildren<ArenaNearlyEnd>().textMinute.text);
            // 3.1 s later both notices have gone, so each lasts less than that.
            PlayerLoop.Run(3.1f);
            Assert.Null(UI.view.GetComponentInChildren<ArenaBulletUseUp>());
            Assert.Null(UI.view.GetComponentInChildren<ArenaNearlyEnd>());
        }

        [Fact]
        public void SubsidyCountsDownThenPaysAndOffersAQuickStart()
        {
            // The handlers are kept in variables because Ignore must be given the same delegate
            // instances that Listen got; a second lambda would not match them.
            var heard = new List<string>();
            EventCenter.Handler show = args => heard.Add("show_alms");
            EventCenter.Handler got = args => heard.Add("get_alms_success " + args[1]);
            EventCenter.Listen("show_alms", show);
            EventCenter.Listen("get_alms_success", got);
            // A 3 s countdown with 2000 chips: the user is bankrupt and waiting. After 2 s the
            // left time is 1 (3 - 2). After 4.1 s in all it has run out, and the subsidy can be
            // taken.
            Boot.Dispatch("{'msgId':2211,'result':{'userId':0,'cdLeftTime':3,'gainChips':2000,'leftTimes':2}}");
            Assert.True(Benefit.isBankrupt);
            Assert.Equal(Benefit.BankRuptType.WAITING, Benefit.bankRuptType);
            PlayerLoop.Run(2f);
            Assert.Equal(1, Benefit.inst.getAlmsLeftTime);
            PlayerLoop.Run(2.1f);
            Assert.Equal(Benefit.BankRuptType.RECEIVED, Benefit.bankRuptType);
            Assert.True(Benefit.inst.isCanGetSubsidyNow);

            // Gold is read first so the checks are relative: the 2000-chip payout adds exactly
            // 2000 and ends the bankruptcy.
            long gold = HandlerPlayerProperty.inst.gold;
            using (TestServer server = new TestServer())
            {
                Boot.Dispatch("{'msgId':2213,'result':{'reason':0,'userId':0,'chip':2000}}");
                Assert.False(Benefit.isBankrupt);
                Assert.Equal(gold + 2000, HandlerPlayerProperty.inst.gold);
                // Pressing OK on the box that follows sends an enter_room request for room 0, read
                // back from the test server.
                Boot.LastBox().OnBtnOk();
                JObject enter = server.Request("enter_room");
                Assert.Equal(0, (int)enter["params"]["roomId"]);
            }
            EventCenter.Ignore("show_alms", show);
            EventCenter.Ignore("get_alms_success", got);
            // Each event was heard once and in order, and get_alms_success carried the chip count
            // as its second argument.
            Assert.Equal(new[] { "show_alms", "get_alms_success 2000" }, heard);

            // A further 300 chips bring the total to gold + 2300 and show the configured text in a
            // box. A left count of 0 then marks the subsidy used up.
            Boot.Dispatch("{'msgId':2212,'result':{'userId':0,'chip':300}}");
            Assert.Equal(gold + 2300, HandlerPlayerProperty.inst.gold);
            Assert.Equal(Config.Str("string_zuoribuchangjinyilingqu"), Boot.LastBox().content.text);
            Boot.Dispatch("{'msgId':2214,'result':{'left':0}}");
            Assert.Equal(Benefit.BankRuptType.USEUP, Benefit.bankRuptType);
        }

        [Fact]
        public void SubsidyInARoomAddsNoGoldAndOffersNothing()
        {
            // Inside the arena, the same 2000-chip payout changes neither the gold nor the canvas:
            // no message box appears.
            EnterArena();
            long gold = HandlerPlayerProperty.inst.gold;
            Boot.Dispatch("{'msgId':2213,'result':{'reason':0,'userId':0,'chip':2000}}");
            Assert.Equal(gold, HandlerPlayerProperty.inst.gold);
            Assert.Empty(UI.canvas.GetComponentsInChildren<MessageBox>());
        }

        [Fact]
        public void ActivityHoldersKeepWhatTheirMessagesGive()
        {
            // Each message fills one activity holder. For example, the key item:13122 with count 4
            // becomes the torpedo count.
            Boot.Dispatch("{'msgId':1002,'result':{'userId':0,'itm':{'item:13122':4}}}");
            Assert.Equal(4, ActivityHuntShark.inst.torpedo);
            Boot.Dispatch("{'msgId':2220,'result':{'heros':[{'rank':1,'userName':'a','score':90}],'rewards':[{'rank':1,'itemId':3111,'count':5}]}}");
            Assert.Equal("a", ActivityHuntShark.inst.heros.Single().userName);
            Assert.Equal(3111, ActivityHuntShark.inst.heroItems.Single().itemId);
            Boot.Dispatch("{'msgId':2221,'result':{'isUnlock':true,'gunUpReward':[{'level':10,'itemId':3111,'count':2,'rewarded':true}],'growUpFundReward':[]}}");
            Assert.True(ActivityGrowthBigGift.inst.isUnlock);
            Assert.True(ActivityGrowthBigGift.inst.gunUpReward.Single().rewarded);
            Boot.Dispatch("{'msgId':2222,'result':{'items':[{'id':3179,'level':2,'unlocked':true}],'reward_addition':15,'buy_addition':30}}");
            Assert.Equal(2, ArtifactData.items.Single().level);
            Assert.Equal(30, ArtifactData.buy_addition);
            Boot.Dispatch("{'msgId':3031,'result':{'taskScore':75,'taskRewarded':true}}");
            Assert.Equal(75, Arena.arenaTaskScore);
            Assert.True(Arena.inst.isArenaTaskRewardEnd);

            GameCorsairData corsair = GameCorsairData.inst;
            // Items 101 and 3111 have their own reward icons, and an id with no entry, 99999,
            // falls back to the gold icon.
            Assert.Equal("haidao_coin", corsair.GetRewardIcon(new MsgCommonItem(101, 1)).name);
            Assert.Equal("icon_crystal_purple", corsair.GetRewardIcon(new MsgCommonItem(3111, 1)).name);
            Assert.Equal("icon_gold5", corsair.GetRewardIcon(new MsgCommonItem(99999, 1)).name);
        }

        [Fact]
        public void AudioEventsPlayTheirSoundOrMusicAfterTheDelay()
        {
            // A sound with a 1 s delay and a music track without one. After 0.5 s only the music
            // has played; after 1.1 s in all, the delayed sound has joined it.
            AudioEvents effect = new GameObject("effect").AddComponent<AudioEvents>();
            effect.audioName = "boss_coming_warning";
            effect.delayTime = 1f;
            AudioEvents music = new GameObject("music").AddComponent<AudioEvents>();
            music.audioName = "bgm_farm2";
            music.isBGM = true;
            PlayerLoop.Run(0.5f);
            Assert.Equal(new[] { "bgm_farm2" }, FmodSoundStudioEmitter.played);
            PlayerLoop.Run(0.6f);
            Assert.Equal(new[] { "bgm_farm2", "boss_coming_warning" }, FmodSoundStudioEmitter.played);
        }
    }
}
