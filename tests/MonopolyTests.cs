/*
 * Drives the Monopoly dice-board activity end to end under xUnit. Server replies are pushed
 * through Boot.Dispatch, frames and seconds advance with PlayerLoop, and a TestServer captures the
 * requests the UI sends. Each test builds a dock or the board window from prefabs, feeds it
 * replies and checks widgets, music and the credit events raised on
 * PropertyEvents.event_add_property_lua. The constructor seeds the bag with three of item 13564,
 * the item whose count the dock shows as dice left. The shared Map reply describes a 6 by 10 board
 * with a pointer, rewards, transfers and two missions.
 */
using System.Collections.Generic;
using System.Linq;
using FmodSound;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Fish.Tests
{
    public class MonopolyTests
    {
        /// <summary>
        /// mission_rewards has one entry per mission, so mission_id 2 (swapped in by Replace in
        /// later tests) is the last mission and also earns final_rewards. left_seconds 90000 is 25
        /// hours, which the level list shows as one day.
        /// </summary>
        private const string Map = "{'msgId':2155,'result':{'code':0,'mission_id':1,'left_seconds':90000,'addition':0.25,'row':6,'col':10,'chess_index':1,'final_pos':60,"
            + "'pointers':[30],'rewards':[5,8],'transfers':{'27':8,'3':25},'mission_rewards':[[{'name':'user:chip','count':5000}],[{'name':'user:chip','count':8000},{'name':'item:13101','count':2}]],"
            + "'final_rewards':[{'name':'user:chip','count':20000},{'name':'item:13102','count':1}]}}";

        /// <summary>
        /// Runs before every test. Game.playing is cleared so a task's Go button asks to enter a
        /// room instead of closing the board, and the 1001 bag reply gives three dice.
        /// </summary>
        public MonopolyTests()
        {
            Boot.Start();
            Game.playing = false;
            Boot.Dispatch("{'msgId':1001,'result':{'tabs':[{'items':[{'id':1,'kindId':13564,'count':3}]}]}}");
        }

        [Fact]
        public void OpensFromTheDocksAndTheLobbyButtonReportingOnce()
        {
            using (TestServer server = new TestServer())
            {
                // Each of the three entry points opens its own board window, so three Monopoly
                // instances end up under the canvas.
                Asset.LoadPrefab<MonopolyDock>(UI.canvas, "ui_monopoly", "monopoly_dock").OnBtnMonopoly();
                Assert.NotNull(Boot.Window<Monopoly>());
                Asset.LoadPrefab<MonopolyAnniversaryDock>(UI.canvas, "ui_monopoly", "monopoly_anniversary_dock").OnBtnMonopoly();
                Asset.LoadPrefab<MonopolyLobbyBtn>(UI.canvas, "ui_monopoly", "monopoly_lobby_btn").OnBtnMonopolyLobby();
                Assert.Equal(3, UI.canvas.GetComponentsInChildren<Monopoly>().Length);
                // The first Report finds the one 120212 report; the second finds none, so repeated
                // opens report only once.
                server.Report(120212);
                Assert.Null(server.Report(120212));
            }
        }

        [Fact]
        public void DockBarFollowsTheInfoAndTheDiceCount()
        {
            MonopolyDock dock = Asset.LoadPrefab<MonopolyDock>(UI.canvas, "ui_monopoly", "monopoly_dock");
            // One frame lets the freshly loaded dock run its start-up before the 2156 info is
            // dispatched.
            PlayerLoop.RunFrame();
            Boot.Dispatch("{'msgId':2156,'result':{'spin_bar_value':3,'spin_bar_total':4,'addition':0.25}}");
            // 3 of 4 gives a 0.75 fill and "75%".
            Assert.Equal(0.75f, dock.slider.fillAmount);
            Assert.Equal("75%", dock.percent.text);
            Assert.Equal("3", dock.leftSpin.text);
            // 5 of 4 overshoots, and the expected "100%" shows the percent is capped at full.
            Boot.Dispatch("{'msgId':2156,'result':{'spin_bar_value':5,'spin_bar_total':4}}");
            Assert.Equal("100%", dock.percent.text);
            // An update without the bonus keeps it.
            Assert.Equal(0.25f, MonopolyData.addition);
            // A 1002 item update for the own user (userId 0) sets the dice left from item 13564's
            // new count.
            Boot.Dispatch("{'msgId':1002,'result':{'userId':0,'itm':{'item:13564':9}}}");
            Assert.Equal("9", dock.leftSpin.text);
        }

        [Fact]
        public void DroppedDiceFlyFromTheFishAndAreCreditedWhenTheyLand()
        {
            // A GameView holding fish 7 lets the 2156 drop find where the dice start.
            GameObject view = new GameObject("GameView");
            view.AddComponent<GameView>();
            FishView fish = new GameObject("fish").AddComponent<FishView>();
            fish.transform.SetParent(view.transform);
            fish.fishId = 7;
            fish.transform.position = new Vector3(3, 1, 0);
            MonopolyDock dock = Asset.LoadPrefab<MonopolyDock>(UI.canvas, "ui_monopoly", "monopoly_dock");
            PlayerLoop.RunFrame();
            // DropEffect is switched off here so the last assert proves that the landing turns it
            // back on.
            dock.DropEffect.SetActive(false);
            // An anniversary dock that came and went leaves the landing to the regular dock.
            Object.Destroy(Asset.LoadPrefab<MonopolyAnniversaryDock>(UI.canvas, "ui_monopoly", "monopoly_anniversary_dock").gameObject, 0.1f);
            // 0.2 s runs past the 0.1 s destroy delay, so the anniversary dock is gone before the
            // drop arrives.
            PlayerLoop.Run(0.2f);

            List<object[]> released = new List<object[]>();
            EventCenter.Handler onRelease = args => released.Add(args);
            EventCenter.Listen(PropertyEvents.event_add_property_lua, onRelease);
            Boot.Dispatch("{'msgId':2156,'result':{'fishId':7,'drop_count':2}}");
            MonopolyItem item = UI.view.GetComponentInChildren<MonopolyItem>();
            Assert.NotNull(item);
            // After 1 s the dice are still flying and nothing has been credited.
            PlayerLoop.Run(1f);
            Assert.Empty(released);
            // Child 0 is the icon the flying ones are copied from; they start on the fish, in UI units.
            Assert.Equal(new Vector3(216, 72, 0), item.transform.GetChild(1).position);
            // Another 1.5 s, 2.5 s in all, lands them.
            PlayerLoop.Run(1.5f);
            EventCenter.Ignore(PropertyEvents.event_add_property_lua, onRelease);
            // Both dice come as a single credit: kind 3564 (item:13564 less 10000) with the count
            // as a long 2.
            Assert.Equal(new object[] { 3564, 2L }, released.Single());
            Assert.True(dock.DropEffect.activeSelf);
        }

        [Fact]
        public void TheActivityEndsOnceAndTheDockAsksForNewActivities()
        {
            using (TestServer server = new TestServer())
            {
                Asset.LoadPrefab<MonopolyDock>(UI.canvas, "ui_monopoly", "monopoly_dock");
                PlayerLoop.RunFrame();
                // Half a second is left; the 3 s run takes the countdown well past zero, and the
                // event must fire once, not on every later frame.
                MonopolyData.activityLeftSecond = 0.5f;
                int over = 0;
                EventCenter.Handler onOver = args => over++;
                EventCenter.Listen("monopoly_activity_over", onOver);
                PlayerLoop.Run(3f);
                EventCenter.Ignore("monopoly_activity_over", onOver);
                Assert.Equal(1, over);
                // After the end the dock asks the server for new activities.
                server.Request("new_activity");
            }
        }

        [Fact]
        public void TheWindowBuildsItsBoardFromTheMap()
        {
            using (TestServer server = new TestServer())
            {
                // The board hides and restores this object, as the asserts further down check.
                GameObject camera = new GameObject("Camera_Main");
                // Loading the window sends the map and task requests and starts the Monopoly music
                // before any reply arrives.
                Monopoly monopoly = UIPopup.Load<Monopoly>("ui_monopoly", "monopoly");
                server.Request("monopoly_map");
                server.Request("monopoly_quest_task_info");
                Assert.Contains("activity_bgm_monopoly", FmodSoundStudioEmitter.playing.Select(e => e.eventName));
                // Map carries mission 1 and addition 0.25, giving title 1 and "25%".
                Boot.Dispatch(Map);
                Assert.True(monopoly.monoRoot.activeSelf);
                Assert.Equal("monopoly_title_1", monopoly.titleImage.sprite.name);
                Assert.Equal("25%", monopoly.additionText.text);
                Assert.True(monopoly.singleTitleReward.activeSelf);
                // After 1.1 s the single pool shows mission 1's chip reward of 5000.
                PlayerLoop.Run(1.1f);
                Assert.Equal("5000", monopoly.singlePoolText.text);

                // A pointer, two rewards, two transfers and the final reward; a transfer ends full
                // size, the others shrink.
                Transform items = monopoly.map.itemRoot;
                Assert.Equal(6, items.childCount);
                Assert.Equal(new Vector3(0.75f, 0.75f, 0.75f), items.GetChild(1).Find("icon").localScale);
                // The transfer from cell 27 is registered in the static mapMoveType under move
                // type 10004.
                Assert.Equal(10004, MonopolyMap.mapMoveType[27]);
                Assert.True((monopoly.map.GetPt(3) - new Vector2(-261.25f, -265)).magnitude < 0.01f);

                // The scene camera is hidden behind the board, and again when the board, hidden
                // and shown, gets the map again.
                Assert.False(camera.activeSelf);
                // Hiding the window gives the camera back. Showing it again hides the camera only
                // once a fresh map arrives and 0.6 s pass.
                monopoly.gameObject.SetActive(false);
                Assert.True(camera.activeSelf);
                monopoly.gameObject.SetActive(true);
                Boot.Dispatch(Map);
                PlayerLoop.Run(0.6f);
                Assert.False(camera.activeSelf);

                // A map reply with nonzero code 3 closes the window. Unity's overloaded == reports
                // the destroyed object as null after one frame.
                Boot.Dispatch("{'msgId':2155,'result':{'code':3}}");
                PlayerLoop.RunFrame();
                Assert.True(monopoly == null);
            }
        }

        [Fact]
        public void AFullDailyTaskOpensTheTreasureOnceAndItClaims()
        {
            using (TestServer server = new TestServer())
            {
                Monopoly monopoly = UIPopup.Load<Monopoly>("ui_monopoly", "monopoly");
                // 3 of 4 used gives 75%, and no treasure appears until the daily task is full.
                Boot.Dispatch("{'msgId':2154,'result':{'totalCount':4,'dayUseCount':3,'recvFlag':false}}");
                Assert.Equal("75%", monopoly.dailyRewardSliderText.text);
                Assert.Equal(0, Treasures(monopoly));
                Boot.Dispatch("{'msgId':2154,'result':{'totalCount':4,'dayUseCount':4,'recvFlag':false}}");
                Assert.Equal(1f, monopoly.dailyRewardSliderImage.fillAmount);
                Assert.Equal(1, Treasures(monopoly));
                // The same full update again must not add a second treasure.
                Boot.Dispatch("{'msgId':2154,'result':{'totalCount':4,'dayUseCount':4,'recvFlag':false}}");
                Assert.Equal(1, Treasures(monopoly));

                // Claiming sends the daily reward request. The 2153 reply marks the reward taken
                // and shows the 1000 chips in a reward window.
                monopoly.GetComponentInChildren<MonopolyTreasure>().OnBtnGet();
                server.Request("monopoly_get_daily_reward");
                Boot.Dispatch("{'msgId':2153,'result':{'code':0,'reward':[{'name':'user:chip','count':1000}]}}");
                Assert.True(MonopolyData.alreadyGet);
                Assert.Equal("1000", Boot.Window<GameRewardView>().bg.transform.Find("1").GetComponent<GameRewardItem>().num.text);
            }
        }

        /// <summary>
        /// Counts treasure objects by name anywhere under the window; GetComponentsInChildren skips
        /// inactive objects by default.
        /// </summary>
        private static int Treasures(Monopoly monopoly)
        {
            return monopoly.GetComponentsInChildren<Transform>().Count(t => t.name == "monopoly_treasure");
        }

        [Fact]
        public void DiceTasksListClaimAndGo()
        {
            using (TestServer server = new TestServer())
            {
                Monopoly monopoly = UIPopup.Load<Monopoly>("ui_monopoly", "monopoly");
                monopoly.OnBtnGetDice();
                MonopolyGetDice panel = monopoly.GetComponentInChildren<MonopolyGetDice>();
                // The new panel gets one frame before its 2151 task reply is dispatched.
                PlayerLoop.RunFrame();
                // Task 10001 is complete at 1 of 1; 10008 is not, at 1 of 5.
                Boot.Dispatch("{'msgId':2151,'result':{'code':0,'quest_task_info':["
                    + "{'task_id':'10008','desc':'打鱼','cur_progress':1,'max_progress':5,'reward_items':[{'name':'item:13564','count':1}]},"
                    + "{'task_id':'10001','desc':'签到','cur_progress':1,'max_progress':1,'reward_items':[{'name':'item:13564','count':2}]}]}}");
                MonopolyGetDiceItem[] rows = panel.scrollView.content.GetComponentsInChildren<MonopolyGetDiceItem>();
                // The completed, claimable task is listed first, ahead of its position in the
                // reply.
                Assert.Equal(new[] { "签到", "打鱼" }, rows.Select(r => r.desc.text));
                Assert.True(rows[0].btnGet.activeSelf && rows[1].btnGo.activeSelf);
                Assert.True(monopoly.getDiceDot.activeSelf);
                // The expected "2" equals the claimable task's reward count, not the bag's three
                // dice.
                Assert.Equal("2", monopoly.diceCount.text);
                Assert.True(panel.btnGetAll.enabled);

                rows[0].OnBtnGet();
                Assert.Equal("10001", (string)server.Request("monopoly_quest_task_reward")["params"]["task_id"]);
                // Get all sends the same action with a null task_id.
                panel.OnBtnGetAll();
                Assert.Equal(JTokenType.Null, server.Request("monopoly_quest_task_reward")["params"]["task_id"].Type);
                Boot.Dispatch("{'msgId':2152,'result':{'code':0,'reward_items':[{'name':'item:13564','count':2}]}}");
                Assert.NotNull(Boot.Window<GameRewardView>());
                // A task info reply with code 1 clears the red dot.
                Boot.Dispatch("{'msgId':2151,'result':{'code':1}}");
                Assert.False(monopoly.getDiceDot.activeSelf);

                // Outside a game, Go asks to enter room 0; with Game.playing set, it closes the
                // board instead.
                rows[1].OnBtnGo();
                Assert.Equal(0, (int)server.Request("enter_room")["params"]["roomId"]);
                Game.playing = true;
                rows[1].OnBtnGo();
                PlayerLoop.RunFrame();
                Assert.True(monopoly == null);
                // No activity music outlives the board.
                Assert.DoesNotContain(FmodSoundStudioEmitter.playing, e => e.eventName.StartsWith("activity_bgm"));
            }
        }

        [Fact]
        public void LevelsCountdownAndClose()
        {
            // Mission 2 is the last of Map's two, so mission 1 counts as passed.
            Boot.Dispatch(Map.Replace("'mission_id':1", "'mission_id':2"));
            Monopoly monopoly = UIPopup.Load<Monopoly>("ui_monopoly", "monopoly");
            monopoly.OnBtnLevel();
            PlayerLoop.RunFrame();
            MonopolyLevel levels = monopoly.GetComponentInChildren<MonopolyLevel>();
            // The passed level goes last.
            Assert.Equal(new[] { 2, 1 }, levels.content.GetComponentsInChildren<MonopolyLevelItem>().Select(i => i.level));
            // 90000 s shows as whole days, "1天".
            Assert.Equal("1天", levels.timeCounterText.text);
            // "2万" is 20000 counted in ten-thousands, matching Map's final chip reward.
            Assert.Equal("2万", levels.levelRewardText_two.text);
            // 3725 s is 1 h 2 min 5 s, shown as "01:02:05" after one frame.
            MonopolyData.activityLeftSecond = 3725;
            PlayerLoop.RunFrame();
            Assert.Equal("01:02:05", levels.timeCounterText.text);

            // Closing returns to anniversary_main and swaps the music to the anniversary track,
            // leaving only one activity_bgm playing.
            monopoly.OnBtnClose();
            PlayerLoop.RunFrame();
            Assert.True(monopoly == null);
            Assert.NotNull(UI.canvas.Find("anniversary_main"));
            Assert.Equal(new[] { "activity_bgm_anniversary" }, FmodSoundStudioEmitter.playing.Select(e => e.eventName).Where(n => n.StartsWith("activity_bgm")));
        }

        [Fact]
        public void TheThrowWalksTheChessFromItsCellAndCreditsOnLanding()
        {
            using (TestServer server = new TestServer())
            {
                List<object[]> released = new List<object[]>();
                EventCenter.Handler onRelease = args => released.Add(args);
                EventCenter.Listen(PropertyEvents.event_add_property_lua, onRelease);
                Monopoly monopoly = UIPopup.Load<Monopoly>("ui_monopoly", "monopoly");
                // The map comes while the window is still growing open; the chess stands on its cell.
                Boot.Dispatch(Map.Replace("'mission_id':1", "'mission_id':2"));
                // 0.3 s lets the opening settle, with the chess placed on cell 1 (chess_index 1).
                PlayerLoop.Run(0.3f);
                // The chess world position is compared with cell 1's board point, mapped to world
                // space through itemRoot.
                Assert.True((monopoly.board.chess.position - monopoly.map.itemRoot.TransformPoint(monopoly.map.GetPt(1))).magnitude < 0.01f);
                // The steps land on their cells on a scaled canvas too.
                monopoly.transform.localScale = new Vector3(0.5f, 0.5f, 1f);

                // The throw sends monopoly_move. The 2150 reply walks cells 2, 3 and 4, and
                // chessIndex jumps straight to the last cell.
                monopoly.board.OnBtnThrow();
                server.Request("monopoly_move");
                Boot.Dispatch("{'msgId':2150,'result':{'code':0,'move_result':{'spin_num':3,'move_path_list':[2,3,4],'mission_prize':[{'name':'item:13101','count':2}],"
                    + "'move_reward_list':[{'type':'empty'},{'type':'common','reward':[{'name':'item:13588','count':1}]},{'type':'mission','reward':[{'name':'user:chip','count':500}]}]}}}");
                Assert.Equal(4, MonopolyData.chessIndex);
                // Halfway through the walk nothing has been credited; crediting waits for the
                // landing, 1.1 s in all.
                PlayerLoop.Run(0.5f);
                Assert.Empty(released);
                PlayerLoop.Run(0.6f);
                // The step rewards, then the mission prize and the final rewards (the last mission).
                Assert.Equal(new[] { "3588:1", "101:500", "3101:2", "101:20000", "3102:1" }, released.Select(a => a[0] + ":" + a[1]));
                Assert.True((monopoly.board.chess.position - monopoly.map.itemRoot.TransformPoint(monopoly.map.GetPt(4))).magnitude < 0.01f);
                // The steel ball asks for the heat info.
                server.Request("ballinko_heat_pro_info");

                // With no dice, nothing is sent and the player is told.
                Boot.Dispatch("{'msgId':1002,'result':{'userId':0,'itm':{'item:13564':0}}}");
                monopoly.board.OnBtnThrow();
                Assert.Equal("骰子不足", Boot.Window<MessageTip>().content.text);
                // An explicit task info request goes out with action monopoly_quest_task_info.
                NetSender.MonopolyGetTaskInfo();
                Assert.Equal("monopoly_quest_task_info", (string)server.Request()["params"]["action"]);
                EventCenter.Ignore(PropertyEvents.event_add_property_lua, onRelease);
            }
        }
    }
}
