/*
 * Exercises the rating windows, the reward popup, held property gains and the back key, driving
 * them through PlayerLoop frames and pauses and checking windows found through Boot, requests and
 * BI reports read from a TestServer, and calls recorded by AndroidJavaClass. The constructor boots
 * the game and clears the recorded Java calls, so Last() in a test sees only that test's calls.
 * AssertReport waits for a BI report with the given event id and skips others; as Report(eventId)
 * gives null after two seconds without one, a missing report fails the assertion instead of
 * hanging.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using FmodSound;
using Newtonsoft.Json.Linq;
using TMPro;
using UnityEngine;
using Xunit;

namespace Fish.Tests
{
    public class WindowTests
    {
        public WindowTests()
        {
            Boot.Start();
            AndroidJavaClass.calls.Clear();
        }

        private static void AssertReport(TestServer server, int eventId)
        {
            Assert.NotNull(server.Report(eventId));
        }

        [Fact]
        public void RatingOpensTheAndroidWindowAfterThreeSeconds()
        {
            // Loaded with false, the rating prefab opens the Android window only after three
            // seconds: none at 2.9 s, one by 3.1 s.
            GameObject rating = UIPopup.Load("ui_rating", "rating", false);
            PlayerLoop.Run(2.9f);
            Assert.Null(Boot.Window<RatingMainAndroid>());
            PlayerLoop.Run(0.2f);
            Assert.NotNull(Boot.Window<RatingMainAndroid>());
            // The loaded object is destroyed by then; Unity's overloaded == reports a destroyed
            // object as null, which Assert.Null would not see.
            Assert.True(rating == null);
        }

        [Fact]
        public void RatingAndroidRewardsOnlyAfterFiveSecondsAway()
        {
            using (TestServer server = new TestServer())
            {
                RatingMainAndroid win = UIPopup.Load<RatingMainAndroid>("ui_rating", "rating_main_android");
                PlayerLoop.RunFrame();
                win.OnBtnRating();
                // The rating button asks the server for get_tu_cao_url and sends BI report 120102.
                Assert.Equal("get_tu_cao_url", (string)server.Request()["params"]["action"]);
                AssertReport(server, 120102);

                // Back at once: asked to finish rating, the window stays.
                PlayerLoop.Pause(true);
                // Pausing and resuming at once counts as coming back too early: a message box
                // appears and the window stays open.
                PlayerLoop.Pause(false);
                Assert.Equal("需要完成评分才能领奖哦！", Boot.Window<MessageBox>().content.text);

                win.OnBtnRating();
                // Drops the second get_tu_cao_url request so the next read is the reward.
                server.Request();
                PlayerLoop.Pause(true);
                // Six real seconds pass while paused, more than the five the test's name asks for,
                // so resuming sends reward_tu_cao and report 120105 and the window closes on the
                // next frame.
                Thread.Sleep(6000);
                PlayerLoop.Pause(false);
                Assert.Equal("reward_tu_cao", (string)server.Request()["params"]["action"]);
                AssertReport(server, 120105);
                PlayerLoop.RunFrame();
                Assert.Null(Boot.Window<RatingMainAndroid>());
            }
        }

        [Fact]
        public void RatingRepliesOpenTheStoreAndThankForASuggestion()
        {
            using (TestServer server = new TestServer())
            {
                // openedURL is static, so it is cleared first to keep a value from an earlier test
                // from passing the check.
                Application.openedURL = null;
                RatingMainAndroid win = UIPopup.Load<RatingMainAndroid>("ui_rating", "rating_main_android");
                PlayerLoop.RunFrame();
                win.OnBtnRating();
                server.Request("get_tu_cao_url");
                // The reply arrives over the socket, so the loop runs frames for up to about a
                // second until the URL is opened.
                server.Send("{'msgId':2230,'result':{'url':'https://store.example/rate'}}");
                for (int i = 0; i < 100 && Application.openedURL == null; i++)
                {
                    Thread.Sleep(10);
                    PlayerLoop.RunFrame();
                }
                Assert.Equal("https://store.example/rate", Application.openedURL);

                // A rating's reply says nothing; a suggestion's thanks the player once.
                Rating.showMessageBox = false;
                // With showMessageBox false, this reply opens no box; submitting a suggestion sets
                // the flag back, and of the two replies after that only one shows the thanks box.
                Boot.Dispatch("{'msgId':2231,'result':{'code':0}}");
                Assert.Null(Boot.Window<MessageBox>());
                UIPopup.Load<RatingSuggest>("ui_rating", "rating_suggest").OnBtnSubmit();
                Boot.Dispatch("{'msgId':2231,'result':{'code':0}}");
                Boot.Dispatch("{'msgId':2231,'result':{'code':0}}");
                Assert.Equal("感谢您的宝贵建议！", Boot.LastBox().content.text);
                Assert.Single(UI.canvas.GetComponentsInChildren<MessageBox>());
            }
        }

        [Fact]
        public void RatingAndroidSuggestAndClose()
        {
            using (TestServer server = new TestServer())
            {
                // The showElva call's first argument follows super_vip, 1 for -1 and 0 for 0, and
                // its second is vipLevel.
                Me.vipLevel = 3;
                Me.super_vip = -1;
                UIPopup.Load<RatingMainAndroid>("ui_rating", "rating_main_android").OnBtnSuggest();
                Assert.Equal("com.game.sdk.SdkBridge.showElva(1, 3)", AndroidJavaClass.calls.Last());
                AssertReport(server, 120103);
                PlayerLoop.RunFrame();
                Assert.Null(Boot.Window<RatingMainAndroid>());

                Me.super_vip = 0;
                UIPopup.Load<RatingMainAndroid>("ui_rating", "rating_main_android").OnBtnSuggest();
                Assert.Equal("com.game.sdk.SdkBridge.showElva(0, 3)", AndroidJavaClass.calls.Last());

                UIPopup.Load<RatingMainAndroid>("ui_rating", "rating_main_android").BtnClose();
                AssertReport(server, 120104);
                // Me's fields are static, so they are reset for later tests.
                Me.vipLevel = 0;
                Me.super_vip = -1;
            }
        }

        [Fact]
        public void RatingMainReportsItsSourceRatesAndSuggests()
        {
            using (TestServer server = new TestServer())
            {
                Rating.source = Rating.Source.CatchTurtle;
                // On its first frame the window sends report 120101 with the source as proj_source
                // 3, then resets the source to 0 so a later opening sends no stale source.
                RatingMain win = UIPopup.Load<RatingMain>("ui_rating", "rating_main");
                PlayerLoop.RunFrame();
                JObject report = server.Report(120101);
                Assert.Equal(3, (int)report["proj_source"]);
                Assert.Equal((Rating.Source)0, Rating.source);

                // Rating here calls the SDK's ratePraise and sends five_star_praise with type 1; a
                // suggestion sends type 2, as tested below.
                win.OnBtnRating();
                Assert.Equal("com.game.sdk.SdkBridge.ratePraise()", AndroidJavaClass.calls.Last());
                JObject praise = server.Request();
                Assert.Equal("five_star_praise", (string)praise["params"]["action"]);
                Assert.Equal(1, (int)praise["params"]["type"]);
                AssertReport(server, 120102);

                win = UIPopup.Load<RatingMain>("ui_rating", "rating_main");
                PlayerLoop.RunFrame();
                // Suggest sends report 120103, closes this window and opens RatingSuggest by the
                // next frame.
                win.OnBtnSuggest();
                AssertReport(server, 120103);
                PlayerLoop.RunFrame();
                Assert.Null(Boot.Window<RatingMain>());
                Assert.NotNull(Boot.Window<RatingSuggest>());
            }
        }

        [Fact]
        public void SuggestionKeepsFiftyCharactersAndSendsTheCheckedTags()
        {
            using (TestServer server = new TestServer())
            {
                RatingSuggest win = UIPopup.Load<RatingSuggest>("ui_rating", "rating_suggest");
                PlayerLoop.RunFrame();
                // The input keeps at most 50 characters and the counter reads length/50.
                win.suggest.text = new string('a', 60);
                Assert.Equal(50, win.suggest.text.Length);
                Assert.Equal("50/50", win.count.text);
                // The indexes of checked toggles are sent in ascending order.
                win.toggles[1].isOn = true;
                win.toggles[3].isOn = true;
                Rating.showMessageBox = false;
                win.OnBtnSubmit();
                JObject sent = server.Request();
                Assert.Equal(2, (int)sent["params"]["type"]);
                Assert.Equal(new[] { 1, 3 }, sent["params"]["index"].ToObject<int[]>());
                Assert.Equal(new string('a', 50), (string)sent["params"]["suggestion"]);
                Assert.True(Rating.showMessageBox);

                // A fresh window starts with no toggles checked and empty text, so an empty index
                // list and an empty suggestion are sent.
                win = UIPopup.Load<RatingSuggest>("ui_rating", "rating_suggest");
                PlayerLoop.RunFrame();
                win.OnBtnSubmit();
                sent = server.Request();
                Assert.Empty(sent["params"]["index"]);
                Assert.Equal("", (string)sent["params"]["suggestion"]);
            }
        }

        [Fact]
        public void RewardPopupShowsSortedItemsAndReleasesTheirGainsOnClose()
        {
            List<object[]> released = new List<object[]>();
            EventCenter.Handler onRelease = args => released.Add(args);
            EventCenter.Listen(PropertyEvents.event_add_property_lua, onRelease);
            // Counted first so only sounds played by this popup are checked.
            int played = FmodSoundStudioEmitter.played.Count;

            // Items given as 3101 then 101 are shown with 101 in slot 1; two items play reward_2,
            // and the ratio 10 fills the artifact text.
            GameReward.Inst.ShowReward(new[] { new MsgGiftItem(3101, 2), new MsgGiftItem(101, 15000) },
                new MsgArtifactAddition() { itemId = 3555, ratio = 10 });
            GameRewardView view = Boot.Window<GameRewardView>();
            GameRewardItem[] items = { view.bg.transform.Find("1").GetComponent<GameRewardItem>(), view.bg.transform.Find("2").GetComponent<GameRewardItem>() };
            Assert.Equal("icon_gold5", items[0].icon.sprite.name);
            Assert.Equal("1.5万", items[0].num.text);
            Assert.Equal("icon_lock", items[1].icon.sprite.name);
            Assert.Equal("2", items[1].num.text);
            Assert.Equal("reward_2", view.ani.lastPlayed);
            Assert.True(view.artifactImg.activeSelf);
            Assert.Equal(string.Format(Config.Str("string_shenqijubaopenshengxiao"), 10), view.artifactAdd.text);
            Assert.Contains("reward", FmodSoundStudioEmitter.played.Skip(played));
            // Gains stay held while the popup is open.
            Assert.Empty(released);

            // The countdown closes it after about 3 s; closing shows the held gains.
            PlayerLoop.Run(4f);
            Assert.Null(Boot.Window<GameRewardView>());
            // The test does not fix the release order, so the pairs are sorted before comparing.
            Assert.Equal(new[] { "101:15000", "3101:2" }, released.Select(a => a[0] + ":" + a[1]).OrderBy(s => s));
            EventCenter.Ignore(PropertyEvents.event_add_property_lua, onRelease);

            // An empty item list opens no popup.
            GameReward.Inst.ShowReward(new List<MsgGiftItem>());
            Assert.Null(Boot.Window<GameRewardView>());
        }

        [Fact]
        public void MonthCardRewardShowsItsPopupWithTheArtifactBonus()
        {
            // The month card reply gives ids as prefixed strings, yet still fills slot 1 with
            // count 2 and the ratio 10 bonus text.
            Boot.Dispatch("{'msgId':2119,'result':{'code':0,'reward':[{'itemId':'item:13101','count':2}],'artifact_addition':{'good_dynamic_id':'item:13555','ratio':10}}}");
            GameRewardView view = Boot.Window<GameRewardView>();
            Assert.Equal("2", view.bg.transform.Find("1").GetComponent<GameRewardItem>().num.text);
            Assert.Equal(string.Format(Config.Str("string_shenqijubaopenshengxiao"), 10), view.artifactAdd.text);
        }

        [Fact]
        public void HeldGainIsReleasedOnceByItsEventOrAfterItsDelay()
        {
            List<object[]> released = new List<object[]>();
            EventCenter.Handler onRelease = args => released.Add(args);
            EventCenter.Listen(PropertyEvents.event_add_property_lua, onRelease);
            // RegisterPropertyEvent takes a delay, a count and an item id and returns an id;
            // triggering event_add_property with that id releases the gain at once, and an
            // untriggered one releases itself once its delay passes, here between 0.9 and 1.1 s.
            int byEvent = HandlerPlayerProperty.inst.RegisterPropertyEvent(6f, 500, 101);
            int byTime = HandlerPlayerProperty.inst.RegisterPropertyEvent(1f, 2, 3564);
            EventCenter.Trigger(PropertyEvents.event_add_property, byEvent);
            // A second trigger of the same id releases nothing more.
            EventCenter.Trigger(PropertyEvents.event_add_property, byEvent);
            Assert.Single(released);
            PlayerLoop.Run(0.9f);
            Assert.Single(released);
            PlayerLoop.Run(0.2f);
            Assert.Equal(new object[] { 3564, 2L }, released[1]);
            // Triggering after the timed release adds nothing: each held gain is released once.
            EventCenter.Trigger(PropertyEvents.event_add_property, byTime);
            Assert.Equal(2, released.Count);
            EventCenter.Ignore(PropertyEvents.event_add_property_lua, onRelease);
        }

        [Fact]
        public void EscapeRunsTheNewestBackKeyCallback()
        {
            List<string> called = new List<string>();
            BackKey.Callback first = () => called.Add("first");
            BackKey.Callback second = () => called.Add("second");
            BackKey.RegisterBackKey(first);
            BackKey.RegisterBackKey(second);
            // Only the newest callback runs; the second frame shows one press runs it only once.
            PlayerLoop.PressKey(KeyCode.Escape);
            PlayerLoop.RunFrame();
            PlayerLoop.RunFrame();
            Assert.Equal(new[] { "second" }, called);
            BackKey.DelBackKey(second);
            // With second removed, the next press falls back to first.
            PlayerLoop.PressKey(KeyCode.Escape);
            PlayerLoop.RunFrame();
            Assert.Equal(new[] { "second", "first" }, called);
            BackKey.DelBackKey(first);

            // A static method has no target object.
            BackKey.RegisterBackKey(StaticBack);
            // StaticBack is passed as a new delegate to register and to remove; a count of one
            // shows the press reached it.
            PlayerLoop.PressKey(KeyCode.Escape);
            PlayerLoop.RunFrame();
            BackKey.DelBackKey(StaticBack);
            Assert.Equal(1, staticBacks);
        }

        /// <summary>
        /// Static because StaticBack has no instance to hold a count.
        /// </summary>
        private static int staticBacks;

        private static void StaticBack()
        {
            staticBacks++;
        }

        [Fact]
        public void EscapeAtTheTopAsksToQuitAndPassesOverAClosedWindow()
        {
            // With no callback registered, Escape opens the quit box, whose OK sets
            // PlayerLoop.QuitRequested.
            PlayerLoop.PressKey(KeyCode.Escape);
            PlayerLoop.RunFrame();
            MessageBox quit = Boot.LastBox();
            Assert.Equal("确定要退出游戏吗？", quit.content.text);
            quit.OnBtnOk();
            Assert.True(PlayerLoop.QuitRequested);

            int oks = 0;
            MessageBox box = MessageBox.Inst;
            box.Show(() => oks++, "x");
            // The box is closed through its own OK after its handler is registered; oks stays 1
            // after the later Escape, so the closed box's action does not run again.
            BackKey.RegisterBackKey(box.OnBtnOk);
            box.OnBtnOk();
            PlayerLoop.RunFrame();
            PlayerLoop.PressKey(KeyCode.Escape);
            PlayerLoop.RunFrame();
            Assert.Equal(1, oks);
        }
    }
}
