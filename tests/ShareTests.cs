/*
 * Drives the boss-kill share flow through the test harness. A share reply (msgId 2190) dispatched
 * through Boot stores ShareMgr's latest share. For a boss reply with recording allowed, it records
 * the boss's rounds and makes a video; other replies call one of the SDK bridge share methods,
 * chosen by from and share_res_type. An evt_try_share for the current entity shows the ShareEntry
 * badge, and clicking it opens ShareMainView. The constructor resets the state this flow shares:
 * the first-share flag, the recorded bridge and ReplayKit calls, any running recording, the latest
 * share and the share files, and it fixes the current boss, round and entity. PlayerLoop.Run
 * advances simulated time, so countdowns, rounds and make progress are checked at set points.
 */
using System.IO;
using System.Linq;
using RenderHeads.Media.AVProVideo;
using Spine.Unity;
using UnityEngine;
using UnityEngine.Apple.ReplayKit;
using Xunit;
using ZXing;

namespace Fish.Tests
{
    public class ShareTests
    {
        private const string Url = "https://share.example/kill_boss?id=1538";
        /// <summary>
        /// Share videos and pictures are written here, and the constructor deletes them by name so
        /// each test starts without them.
        /// </summary>
        private static readonly string Sandbox = Application.persistentDataPath;

        public ShareTests()
        {
            Boot.Start();
            PlayerPrefs.DeleteKey("STR_FIRST_SHARE_KEY");
            AndroidJavaClass.calls.Clear();
            // A recording that an earlier test left running ends with it.
            if (ReplayKit.isRecording)
            {
                ReplayKit.StopRecording();
            }
            ReplayKit.calls.Clear();
            ReplayKitMgr.Instance.ReplayPlayerSettingStates = false;
            ShareMgr.inst.LatestBossShareInfo = null;
            // Current boss 1538, round 4 and entity 7: OfferBadge's try-share for entity 7
            // matches, while the 8 in the countdown test does not.
            ShareMgr.inst.bossId = 1538;
            ShareMgr.inst.round = 4;
            ShareMgr.inst.entityID = 7;
            // File.Delete does not throw when a file is missing, so this also works before any
            // file exists.
            foreach (string file in new[] { "1538.mp4", "share_1538.mp4", "kill_boss.png" })
            {
                File.Delete(System.IO.Path.Combine(Sandbox, file));
            }
        }

        /// <summary>
        /// Builds a successful share reply with shareType 1, title t and contents c for the given
        /// boss, resource type and from; t and c come back as the second and third arguments of the
        /// recorded share calls.
        /// </summary>
        private static string Reply(int bossId, string type, string from)
        {
            return "{'msgId':2190,'result':{'code':0,'bossId':" + bossId + ",'shareType':1,'title':'t','contents':'c','url':'" + Url
                + "','share_res_type':'" + type + "','from':'" + from + "'}}";
        }

        /// <summary>
        /// A boss share reply, then the kill of entity 7 offers the badge, which flies in.
        /// </summary>
        private static ShareEntry OfferBadge()
        {
            Boot.Dispatch(Reply(1538, "", "kill_boss"));
            EventCenter.Trigger("evt_try_share", 7);
            // Just over 3 s of simulated time passes before the badge is looked up, and the
            // callers click it right away.
            PlayerLoop.Run(3.1f);
            return Boot.Window<ShareEntry>();
        }

        private static ShareMainView OpenWindow()
        {
            return OpenWindow(OfferBadge());
        }

        private static ShareMainView OpenWindow(ShareEntry entry)
        {
            // The window is looked up only after two frames following the click; callers close it
            // and open it again through the same badge.
            entry.ClickButton.onClick.Invoke();
            PlayerLoop.RunFrame();
            PlayerLoop.RunFrame();
            return Boot.Window<ShareMainView>();
        }

        [Fact]
        public void AnyBossQualifiesBeforeTheFirstShareThenThresholdsApply()
        {
            // Before any share has been offered (the constructor deleted STR_FIRST_SHARE_KEY),
            // every check passes even at 1.
            Assert.True(ShareMgr.inst.CheckBossShareCondition(1));
            Assert.True(ShareMgr.inst.Check1512ShareCondition(1));
            Assert.True(ShareMgr.inst.Check1534ShareCondition(1));
            // Once a badge has been offered, the thresholds apply: the boss check needs at least
            // 50 and the 1512 and 1534 checks at least 340, each tried one below its threshold.
            OfferBadge();
            Assert.False(ShareMgr.inst.CheckBossShareCondition(49));
            Assert.True(ShareMgr.inst.CheckBossShareCondition(50));
            Assert.False(ShareMgr.inst.Check1512ShareCondition(339));
            Assert.True(ShareMgr.inst.Check1512ShareCondition(340));
            Assert.False(ShareMgr.inst.Check1534ShareCondition(339));
            Assert.True(ShareMgr.inst.Check1534ShareCondition(340));
        }

        [Fact]
        public void BossReplyRecordsAndMakesTheVideoOtherRepliesShareByType()
        {
            ReplayKitMgr.Instance.ReplayPlayerSettingStates = true;
            // With recording allowed, the boss reply stores the share and writes boss 1538's
            // default share video file at once; by 1 s a recording is under way.
            Boot.Dispatch(Reply(1538, "", "kill_boss"));
            Assert.Equal(Url, ShareMgr.inst.LatestBossShareInfo.URL);
            Assert.True(File.Exists(FFmpegMgr.Instance.GetDefaultShareVideoFilePath(1538)));
            PlayerLoop.Run(1f);
            Assert.True(ReplayKitMgr.Instance.IsRecording());
            // Rounds 0-2 s and 2-5 s, then the make.
            PlayerLoop.Run(4.5f);
            // Each of the two rounds from boss 1538's config gives one start and one stop, so
            // there are four ReplayKit calls by 5.5 s (1 + 4.5), and the make is then in progress.
            Assert.Equal(new[] { "StartRecording", "StopRecording", "StartRecording", "StopRecording" }, ReplayKit.calls);
            Assert.Equal(ReplayKitMgr.MakeStates.Progressing, ReplayKitMgr.Instance.GetMakeStates());
            bool made = false;
            EventCenter.Handler onMade = args => made = true;
            EventCenter.Listen("evt_ffmpeg_make_video_succeed", onMade);
            // The make finishes within another 2.1 s, raises evt_ffmpeg_make_video_succeed and
            // makes the share video available.
            PlayerLoop.Run(2.1f);
            EventCenter.Ignore("evt_ffmpeg_make_video_succeed", onMade);
            Assert.True(made);
            Assert.True(ReplayKitMgr.Instance.IsShareVideoAvailable());

            // Replies for boss 0 share by resource type: html calls shareUrl, video calls
            // shareVideo and png calls sharePic. The picture depends on from: invite uses
            // beauty_share.png and kill_boss uses kill_boss.png. A png from daily_task records no
            // call, which leaves four.
            Boot.Dispatch(Reply(0, "html", "invite"));
            Boot.Dispatch(Reply(0, "video", "invite"));
            Boot.Dispatch(Reply(0, "png", "invite"));
            Boot.Dispatch(Reply(0, "png", "kill_boss"));
            Boot.Dispatch(Reply(0, "png", "daily_task"));
            Assert.Equal(new[]
            {
                "com.game.sdk.SdkBridge.shareUrl(1, t, c, " + Url + ")",
                "com.game.sdk.SdkBridge.shareVideo(1, t, c, " + Url + ")",
                "com.game.sdk.SdkBridge.sharePic(1, t, c, " + Sandbox + "/beauty_share.png)",
                "com.game.sdk.SdkBridge.sharePic(1, t, c, " + Sandbox + "/kill_boss.png)",
            }, AndroidJavaClass.calls);
        }

        [Fact]
        public void BadgeCountsDownPausesWhileTheWindowIsOpenAndRemovesItself()
        {
            // Entity 8 is not the current entity 7, so no badge appears.
            EventCenter.Trigger("evt_try_share", 8);
            Assert.Null(Boot.Window<ShareEntry>());
            ShareEntry entry = OfferBadge();
            Assert.True(entry.Countdown.gameObject.activeSelf);
            // The countdown starts at two minutes and falls with simulated time, so 10 s gives
            // 01:50. Between evt_share_window_open and evt_share_window_close it stands still.
            Assert.Equal("02:00", entry.Countdown.text);
            PlayerLoop.Run(10f);
            Assert.Equal("01:50", entry.Countdown.text);
            EventCenter.Trigger("evt_share_window_open");
            PlayerLoop.Run(10f);
            Assert.Equal("01:50", entry.Countdown.text);
            EventCenter.Trigger("evt_share_window_close");

            // Offered again, the same badge starts over.
            EventCenter.Trigger("evt_try_share", 7);
            // Still only one ShareEntry under the canvas, so a repeat offer reuses the badge
            // instead of adding one.
            Assert.Single(UI.canvas.GetComponentsInChildren<ShareEntry>());
            Assert.Equal("02:00", entry.Countdown.text);
            // A finished make switches the badge's Spine animation on track 0 to remind.
            EventCenter.Trigger("evt_ffmpeg_make_video_succeed");
            Assert.Equal("remind", entry.EntryGo.GetComponent<SkeletonGraphic>().AnimationState.tracks[0][0]);
            // 121 s runs past the 120 s countdown, and the badge has then removed itself.
            PlayerLoop.Run(121f);
            Assert.Null(Boot.Window<ShareEntry>());
        }

        [Fact]
        public void WindowShowsTheBossTheQRCodeAndTheGainAndFollowsTheMake()
        {
            // The expected chip text goes through Utils.GetGainNumberString, so the test follows
            // that formatting instead of fixing a string.
            ShareMgr.inst.gainChip = 123456;
            ShareEntry entry = OfferBadge();
            ShareMainView view = OpenWindow(entry);
            Assert.Equal("share_1538", view.detail.sprite.name);
            Assert.Equal(Utils.GetGainNumberString(123456), view.fntChip.text);
            // Reads the QR texture back and decodes it with ZXing, using each pixel's red channel
            // as gray. Rows are flipped with 255 - i / 256 because GetPixels32 starts at the
            // bottom row while the decoder expects the top row first, and the indexing assumes a
            // 256 by 256 texture. The decoded text must be the share URL.
            Color32[] pixels = ((Texture2D)view.GetComponent<ShareQRCode>().image.texture).GetPixels32();
            byte[] luminance = Enumerable.Range(0, 256 * 256).Select(i => pixels[(255 - i / 256) * 256 + i % 256].r).ToArray();
            var source = new RGBLuminanceSource(luminance, 256, 256, RGBLuminanceSource.BitmapFormat.Gray8);
            Assert.Equal(Url, new BarcodeReaderGeneric().Decode(source).Text);
            // Idle: the boss's own video plays in the mini view.
            Assert.True(view.MiniViewControl.gameObject.activeSelf);
            Assert.True(view.MyMediaPlayer.Control.IsPlaying());
            view.OnBtnClose();
            PlayerLoop.RunFrame();

            ReplayKitMgr.Instance.ReplayPlayerSettingStates = true;
            Boot.Dispatch(Reply(1538, "", "kill_boss"));
            // A recorded boss reply followed by 5.5 s leaves the make in progress, as in the reply
            // test, so the reopened window shows the make tips.
            PlayerLoop.Run(5.5f);
            view = OpenWindow(entry);
            Assert.True(view.MakeTipsRoot.activeSelf);
            PlayerLoop.Run(0.8f);
            // Partway through the make (0.8 s after opening) the progress fill is between 0.3 and
            // 0.7; by 2 s the tips are hidden and the made video plays.
            Assert.InRange(view.MakeProgressImg.fillAmount, 0.3f, 0.7f);
            PlayerLoop.Run(1.2f);
            Assert.False(view.MakeTipsRoot.activeSelf);
            Assert.True(view.MyMediaPlayer.Control.IsPlaying());
            view.OnBtnClose();
            PlayerLoop.RunFrame();

            // A make without the boss's video fails and hides the replay.
            Boot.Dispatch(Reply(1538, "", "kill_boss"));
            PlayerLoop.Run(5.5f);
            // The file is removed after both rounds were recorded and before the window opens, so
            // only the make step finds it missing.
            File.Delete(FFmpegMgr.Instance.GetDefaultShareVideoFilePath(1538));
            view = OpenWindow(entry);
            PlayerLoop.Run(2f);
            Assert.Equal(ReplayKitMgr.MakeStates.Failed, ReplayKitMgr.Instance.GetMakeStates());
            Assert.False(view.ReplayContents.activeSelf);
        }

        [Fact]
        public void ScreenshotIsSavedAndSharedAsAPicture()
        {
            using (TestServer server = new TestServer())
            {
                ShareMainView view = OpenWindow();
                // Save writes kill_boss.png within 0.2 s, checks its first four bytes, shares it
                // through sharePic with that path and shows the save button again.
                view.OnBtnSave();
                PlayerLoop.Run(0.2f);
                string path = Sandbox + "/kill_boss.png";
                Assert.Equal(new byte[] { 137, 80, 78, 71 }, File.ReadAllBytes(path).Take(4));
                Assert.Equal("com.game.sdk.SdkBridge.sharePic(1, t, c, " + path + ")", AndroidJavaClass.calls.Last());
                Assert.True(view.btnSave.activeSelf);
                // The reports are posted at once and may arrive in either order.
                var events = new System.Collections.Generic.List<int>();
                // Collects reports until Report returns null, meaning none are left; only their
                // event numbers are kept.
                for (Newtonsoft.Json.Linq.JObject report = server.Report(); report != null; report = server.Report())
                {
                    events.Add((int)report["event"]);
                }
                Assert.Contains(120203, events);
                Assert.Contains(120504, events);
            }
        }

        [Fact]
        public void ReplayIsSharedToTheAppAfterPermissionAndConfirm()
        {
            ShareMainView view = OpenWindow();
            // Share video opens the platform choice. Pressing a platform first asks in a box, and
            // no app is opened before the box is confirmed.
            view.ShareVideoButton.onClick.Invoke();
            Assert.True(view.PlatformRoot.activeSelf);
            view.DouyinButton.onClick.Invoke();
            Assert.DoesNotContain(AndroidJavaClass.calls, c => c.Contains("openApp"));
            Boot.LastBox().OnBtnOk();
            string video = FFmpegMgr.Instance.GetDefaultShareVideoFilePath(1538);
            // Confirming saves the boss video to the gallery and then opens the app. These are the
            // only bridge calls, in this order.
            Assert.Equal(new[]
            {
                "com.game.sdk.SdkBridge.saveVideoToGallery(" + video + ")",
                "com.game.sdk.SdkBridge.openApp(douyin)",
            }, AndroidJavaClass.calls);
        }

        [Fact]
        public void TheNextBossKilledWithoutRecordingSharesItsOwnVideo()
        {
            ReplayKitMgr.Instance.ReplayPlayerSettingStates = true;
            // With recording allowed, the offer records boss 1538, and by 4.5 s a share video is
            // available. Recording is then turned off before boss 1540's reply arrives.
            ShareEntry entry = OfferBadge();
            PlayerLoop.Run(4.5f);
            Assert.True(ReplayKitMgr.Instance.IsShareVideoAvailable());
            ReplayKitMgr.Instance.ReplayPlayerSettingStates = false;
            ShareMgr.inst.bossId = 1540;
            Boot.Dispatch(Reply(1540, "", "kill_boss"));
            ShareMainView view = OpenWindow(entry);
            // The window shows boss 1540's image and plays a video, and sharing saves 1540's own
            // default video, not the one made for 1538.
            Assert.Equal("share_1540", view.detail.sprite.name);
            Assert.True(view.MyMediaPlayer.Control.IsPlaying());
            view.DouyinButton.onClick.Invoke();
            Boot.LastBox().OnBtnOk();
            string video = FFmpegMgr.Instance.GetDefaultShareVideoFilePath(1540);
            Assert.Contains("com.game.sdk.SdkBridge.saveVideoToGallery(" + video + ")", AndroidJavaClass.calls);
        }

        [Fact]
        public void VideoControlsPauseSeekAndSwitchViews()
        {
            ShareMainView view = OpenWindow();
            MediaViewControl mini = view.MiniViewControl;
            IMediaControl control = view.MyMediaPlayer.Control;
            // ChangeButton switches between play and pause, showing PauseImage while paused.
            mini.ChangeButton.onClick.Invoke();
            Assert.False(control.IsPlaying());
            Assert.True(mini.PauseImage.gameObject.activeSelf);
            PlayerLoop.Run(0.7f);
            mini.ChangeButton.onClick.Invoke();
            Assert.True(control.IsPlaying());
            // The seek lands in the next frame and holds; the pause then shows where it went.
            mini.SeekSlider.value = 0.5f;
            PlayerLoop.RunFrame();
            Assert.Equal(5.0, control.GetCurrentTime(), 3);
            PlayerLoop.Run(0.7f);
            mini.ChangeButton.onClick.Invoke();
            Assert.Equal("00:05 / 00:10", mini.TimeText.text);
            // SwitchButton hides the mini view and shows the full view.
            mini.SwitchButton.onClick.Invoke();
            Assert.True(view.FullViewControl.gameObject.activeSelf);
            Assert.False(mini.gameObject.activeSelf);
        }

        [Fact]
        public void TheSdksAnswerClaimsTheShareRewardOrSaysAFailedInviteFailed()
        {
            // The same invite reply with shareType 3 instead of 1.
            string invite = Reply(0, "html", "invite").Replace("'shareType':1", "'shareType':3");
            using (TestServer server = new TestServer())
            {
                Boot.Dispatch(invite);
                PlayerLoop.RunFrame();
                // For shareType 3 a successful share makes the client request share_reward with
                // the activity key in the next frame.
                Assert.Equal("wx_share_3d_activity", (string)server.Request("share_reward")["params"]["key"]);
            }
            // The bridge answers shareUrl with this failure result until the entry is removed.
            AndroidJavaClass.answers["shareUrl"] = "weixin_share_failed_ret";
            Boot.Dispatch(Reply(0, "html", "invite"));
            PlayerLoop.RunFrame();
            // For shareType 1 the failed share opens no box; only the shareType 3 invite reports
            // it.
            Assert.Null(Boot.Window<MessageBox>());
            Boot.Dispatch(invite);
            PlayerLoop.RunFrame();
            // The answer is removed before the assert, so a failing assert cannot leave it set for
            // later tests.
            AndroidJavaClass.answers.Remove("shareUrl");
            Assert.Equal("分享失败,请重试~", Boot.LastBox().content.text);
        }

        [Fact]
        public void ActivityShareAsksForTheShareAndLogsIt()
        {
            using (TestServer server = new TestServer())
            {
                // A bare ActivityShare's share button sends share_info with the activity key, from
                // invite and boss 0, and then share_notify with the same key.
                new GameObject("activity").AddComponent<ActivityShare>().OnBtnShare();
                var request = server.Request("share_info")["params"];
                Assert.Equal("wx_share_3d_activity", (string)request["key"]);
                Assert.Equal("invite", (string)request["from"]);
                Assert.Equal(0, (int)request["bossId"]);
                Assert.Equal("wx_share_3d_activity", (string)server.Request("share_notify")["params"]["key"]);
            }
        }
    }
}
