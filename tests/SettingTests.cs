/*
 * Exercises the settings popup, the test configuration panel, the push-notice settings, the push
 * gift replies and the notify badges against the test harness. Tests drive toggles, sliders and
 * buttons, or dispatch server replies through Boot, and then check PlayerPrefs, engine settings,
 * recorded SDK bridge calls, requests captured by TestServer and events raised through
 * EventCenter. The constructor boots the game again and clears the recorded Java bridge calls, so
 * assertions on AndroidJavaClass.calls only see calls made during one test. Several tests put
 * global state back at their end (frame-rate level, recording flag, Config, GameNotify) because
 * these singletons outlive a single test.
 */
using System.Collections.Generic;
using System.Linq;
using FmodSound;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.Apple.ReplayKit;
using UnityEngine.UI;
using Xunit;

namespace Fish.Tests
{
    public class SettingTests
    {
        /// <summary>
        /// xUnit creates a new instance for every test method, so this boot and clear run before
        /// each test rather than once for the class.
        /// </summary>
        public SettingTests()
        {
            Boot.Start();
            AndroidJavaClass.calls.Clear();
        }

        /// <summary>
        /// Returns the Toggle on the group's child at index. The tests treat the child index as the
        /// level that toggle selects: child 1 of groupQuality is on when quality_level is 1, and
        /// choosing child 2 of groupFPS saves fps_level 2.
        /// </summary>
        private static Toggle Child(UIToggleGroup group, int index)
        {
            return group.transform.GetChild(index).GetComponent<Toggle>();
        }

        [Fact]
        public void SettingsKeepVolumesAndConfirmRaisingTheQuality()
        {
            // Saves music volume 0.5, quality level 1 and frame-rate level 1 before the popup
            // loads, so the assertions below show the popup reading them back; the replay
            // recording flag starts off.
            PlayerPrefs.SetFloat("music_volume", 0.5f);
            PlayerPrefs.SetInt("quality_level", 1);
            PlayerPrefs.SetInt("fps_level", 1);
            ReplayKitMgr.Instance.ReplayPlayerSettingStates = false;
            Setting setting = UIPopup.Load<Setting>("ui_setting", "setting");
            // Runs one frame so the loaded popup has set its sliders and toggles before they are
            // read.
            PlayerLoop.RunFrame();
            Assert.Equal(0.5f, setting.sliderMusic.value);
            Assert.Equal(0.5f, FmodSoundStudioEmitter.busVolumes["music"]);
            // Moving the effect slider sets the effect bus and saves effect_volume at once, with
            // no confirm step.
            setting.sliderEffect.value = 0.25f;
            Assert.Equal(0.25f, FmodSoundStudioEmitter.busVolumes["effect"]);
            Assert.Equal(0.25f, PlayerPrefs.GetFloat("effect_volume"));
            Assert.True(Child(setting.groupQuality, 1).isOn);

            // Collects the first argument of every set_graphic_quality event, so the sequence of
            // levels raised can be compared after the toggles are driven.
            List<object> quality = new List<object>();
            EventCenter.Handler onQuality = args => quality.Add(args[0]);
            EventCenter.Listen("set_graphic_quality", onQuality);
            // Dropping to level 0 applies immediately: it is saved and set on QualitySettings
            // without a confirmation box.
            Child(setting.groupQuality, 0).isOn = true;
            Assert.Equal(0, PlayerPrefs.GetInt("quality_level"));
            Assert.Equal(0, QualitySettings.GetQualityLevel());
            // Level 2 asks first; cancelling puts the toggle back.
            Child(setting.groupQuality, 2).isOn = true;
            Boot.LastBox().OnBtnCancel();
            Assert.True(Child(setting.groupQuality, 0).isOn);
            // Frame-rate level 2 opens a box; confirming saves fps_level 2, sets the target to 60
            // fps and raises set_graphic_quality again with the current quality level. That is why
            // quality ends as two zeros: one from the drop to level 0 and one from this change.
            Child(setting.groupFPS, 2).isOn = true;
            Boot.LastBox().OnBtnOk();
            // Unsubscribed before asserting, so the handler, which captures a local list, receives
            // no events in later tests.
            EventCenter.Ignore("set_graphic_quality", onQuality);
            // The frame rate's change still carries the quality level.
            Assert.Equal(new object[] { 0, 0 }, quality);
            Assert.Equal(2, PlayerPrefs.GetInt("fps_level"));
            Assert.Equal(60, Application.targetFrameRate);

            // Turning the replay toggle on shows a box with the granted text and sets the
            // recording flag; the flag is cleared again because the share tests expect it off
            // unless they set it.
            Child(setting.groupReplay, 1).isOn = true;
            Assert.Equal("权限申请成功！", Boot.LastBox().content.text);
            Assert.True(ReplayKitMgr.Instance.ReplayPlayerSettingStates);
            ReplayKitMgr.Instance.ReplayPlayerSettingStates = false;

            // Account deletion goes to the SDK bridge, and its call is the last one recorded.
            setting.OnBtnDeleteAccount();
            Assert.Equal("com.game.sdk.SdkBridge.deleteAccount()", AndroidJavaClass.calls.Last());

            // A restart (the engine back at its defaults) applies the saved levels; the next tests
            // run at the default frame rate.
            Application.targetFrameRate = -1;
            // Boot.Start reads the saved levels again: fps_level 2 gives 60 fps, and quality_level
            // 0 replaces the level 2 set just before.
            QualitySettings.SetQualityLevel(2);
            Boot.Start();
            Assert.Equal(60, Application.targetFrameRate);
            Assert.Equal(0, QualitySettings.GetQualityLevel());
            PlayerPrefs.SetInt("fps_level", 1);
        }

        [Fact]
        public void SettingTestPanelEditsRecordingRoundsAndFeedsAShare()
        {
            // Loads the test configuration panel; its controls are found by child path under
            // ConfigWindow, so a renamed child makes Find return null and the test fail.
            SettingTest panel = UIPopup.Load<SettingTest>("ui_setting", "setting_test");
            PlayerLoop.RunFrame();
            Transform window = panel.transform.Find("ConfigWindow");
            window.Find("BossID").GetComponent<InputField>().text = "1538";
            window.Find("Read").GetComponent<Button>().onClick.Invoke();
            // Reading boss 1538 fills Round4 with its rounds as entries joined by |, each entry
            // with fields joined by _; the share tests rely on these same two rounds (0-2 s and
            // 2-5 s).
            Assert.Equal("0_2_1|2_5_1.5", window.Find("Round4/InputField").GetComponent<InputField>().text);
            window.Find("Round4/InputField").GetComponent<InputField>().text = "1_3_2";
            window.Find("Save").GetComponent<Button>().onClick.Invoke();
            // Saving 1_3_2 leaves one round for boss 1538, round 4, with EndTime 3, the entry's
            // second field.
            Assert.Equal(3f, Config.GetRecordRounds(1538, 4).Single().EndTime);

            ReplayKitMgr.Instance.ReplayPlayerSettingStates = true;
            ReplayKit.calls.Clear();
            // With recording allowed, TestBtn fills the latest boss share with fixed test values
            // (boss 12345), and a recording starts on the next frame.
            panel.transform.Find("TestBtn").GetComponent<Button>().onClick.Invoke();
            Assert.Equal(12345, ShareMgr.inst.LatestBossShareInfo.BossID);
            Assert.Equal("test url", ShareMgr.inst.LatestBossShareInfo.URL);
            PlayerLoop.RunFrame();
            Assert.Contains("StartRecording", ReplayKit.calls);
            ReplayKitMgr.Instance.ReplayPlayerSettingStates = false;
            // Config.Init is called so the saved edit to boss 1538's rounds does not carry into
            // the share tests, which expect the original two rounds.
            Config.Init();
        }

        /// <summary>
        /// Push list reply with three notices: 10003 has no content field, and 10013 has neither
        /// content nor a saved toggle.
        /// </summary>
        private const string Notices = "{'msgId':2193,'result':{'code':0,'ret':{'push_list':["
            + "{'id':10001,'title':'签到','content':'来签到','ui':'每日签到','remain_seconds':60,'push':1},"
            + "{'id':10003,'title':'礼包','ui':'礼包提醒','remain_seconds':30,'push':1},"
            + "{'id':10013,'title':'孵化','ui':'孵化','remain_seconds':10,'push':1}]}}}";

        [Fact]
        public void PushSettingRowsSaveTheirTogglesAndScheduleTheNotices()
        {
            // 10001 has no saved toggle and is treated as on, while 10003 is saved off. So 10001
            // is scheduled, 10003 is cancelled and 10013 is scheduled. remain_seconds becomes
            // milliseconds (60 to 60000, 10 to 10000), and a missing content field is passed as an
            // empty argument.
            PlayerPrefs.DeleteKey("PUSH_NOTICE_TYPE_10001");
            PlayerPrefs.SetInt("PUSH_NOTICE_TYPE_10003", 0);
            Boot.Dispatch(Notices);
            Assert.Equal(3, ActivityPushGiftModel.inst.Notices.Count);
            Assert.Contains("com.game.sdk.SdkBridge.pushLocalNotification(10001, 60000, 签到, , 来签到, 10001)", AndroidJavaClass.calls);
            Assert.Contains("com.game.sdk.SdkBridge.cancelLocalNotification(10003)", AndroidJavaClass.calls);
            Assert.Contains("com.game.sdk.SdkBridge.pushLocalNotification(10013, 10000, 孵化, , , 10013)", AndroidJavaClass.calls);

            // Requests sent while this TestServer exists are read back in order with
            // server.Request().
            using (TestServer server = new TestServer())
            {
                PushSettingView view = UIPopup.Load<PushSettingView>("ui_setting", "push_setting");
                PlayerLoop.RunFrame();
                // Only notices 10001 and 10003 get rows, showing their ui text; 10013 is scheduled
                // but has no row. The toggle states follow the saved keys: on for 10001 (no key),
                // off for 10003.
                Assert.Equal(new[] { "每日签到", "礼包提醒" }, view.Settings.Select(s => s.Desc.text));
                Assert.Equal(new[] { true, false }, view.Settings.Select(s => s.ToggleState));
                // Tapping a row's button turns it off, changes its label and saves 0 under its
                // PUSH_NOTICE_TYPE key at once.
                view.Settings[0].ToggleBtn.onClick.Invoke();
                Assert.Equal("关", view.Settings[0].ToggleTxt.text);
                Assert.Equal(0, PlayerPrefs.GetInt("PUSH_NOTICE_TYPE_10001"));
                // Closing the view sends push_notice_info to the server.
                view.CloseBtn.onClick.Invoke();
                Assert.Equal("push_notice_info", (string)server.Request()["params"]["action"]);
            }
            PlayerLoop.RunFrame();
            PushSettingView again = UIPopup.Load<PushSettingView>("ui_setting", "push_setting");
            PlayerLoop.RunFrame();
            // A reopened view reads both rows back as off from PlayerPrefs.
            Assert.Equal(new[] { false, false }, again.Settings.Select(s => s.ToggleState));
        }

        [Fact]
        public void PushGiftInfoAndRewardReplies()
        {
            int updates = 0;
            EventCenter.Handler onUpdate = args => updates++;
            EventCenter.Listen("evt_push_gift_update", onUpdate);
            // Only the successful reply raises evt_push_gift_update. The code 3 reply raises
            // nothing and is kept as ErrorCode, which is why updates ends at 1 and the reward
            // counts as not taken.
            Boot.Dispatch("{'msgId':2191,'result':{'code':0,'res':{'state':2,'next_ts':1700000000}}}");
            Boot.Dispatch("{'msgId':2191,'result':{'code':3}}");
            EventCenter.Ignore("evt_push_gift_update", onUpdate);
            Assert.Equal(1, updates);
            Assert.Equal(3, ActivityPushGiftModel.inst.ErrorCode);
            Assert.False(ActivityPushGiftModel.inst.IsGetReward());

            using (TestServer server = new TestServer())
            {
                // The claim posts get_push_gift_reward; the successful 2192 reply then asks for
                // push_gift_info again, marks the reward taken and shows a reward view whose first
                // item reads 20.
                ActivityPushGiftModel.inst.SendGetGiftMessage();
                JObject get = server.Request();
                Assert.Equal("get_push_gift_reward", (string)get["params"]["action"]);
                Boot.Dispatch("{'msgId':2192,'result':{'code':0,'res':{'rewards':[{'name':'user:diamond','count':20}]}}}");
                Assert.Equal("push_gift_info", (string)server.Request()["params"]["action"]);
                Assert.True(ActivityPushGiftModel.inst.IsGetReward());
                GameRewardView view = UI.canvas.GetComponentInChildren<GameRewardView>();
                Assert.Equal("20", view.bg.transform.Find("1").GetComponent<GameRewardItem>().num.text);
            }
            // A 2192 reply with code 1 shows a MessageTip with the failure text instead of a
            // reward.
            Boot.Dispatch("{'msgId':2192,'result':{'code':1}}");
            Assert.Equal("领取通知礼包失败！", UI.canvas.GetComponentInChildren<MessageTip>().content.text);
        }

        [Fact]
        public void RedDotsMergeTheNoticesAndAnswerTheBadges()
        {
            int raised = 0;
            EventCenter.Handler onNotify = args => raised++;
            EventCenter.Listen("game_notify", onNotify);
            // The 1008 notify sets message to 1, which lights lobby_menu; dailyTask 0 stays off.
            // Each notify reply raises game_notify once, hence 2 after both.
            Boot.Dispatch("{'msgId':1008,'result':{'notify':{'message':1,'dailyTask':0,'gift_store_TY28GIFTSTORE12203':0}}}");
            Assert.True(GameNotify.Inst.GetNotify("lobby_menu"));
            Assert.False(GameNotify.Inst.GetNotify("dailyTask"));
            // After the 1009 reply, message 0 clears lobby_menu, dailyTask 2 is on with a count of
            // 2, and activity_fish and the shop gift badge are on.
            Boot.Dispatch("{'msgId':1009,'result':{'notify':{'message':0,'dailyTask':2,'gift_store_TY28GIFTSTORE12203':1}}}");
            EventCenter.Ignore("game_notify", onNotify);
            Assert.Equal(2, raised);
            Assert.False(GameNotify.Inst.GetNotify("lobby_menu"));
            Assert.True(GameNotify.Inst.GetNotify("activity_fish"));
            Assert.True(GameNotify.Inst.GetNotifyShopGift());
            Assert.Equal(2, GameNotify.Inst.GetNotifyCount("dailyTask"));
            // A key that never arrived counts 0 rather than failing.
            Assert.Equal(0, GameNotify.Inst.GetNotifyCount("never_sent"));
            // Init runs at the end so the badge state set here is not left for later tests.
            GameNotify.Inst.Init();
        }
    }
}
