/*
 * A singleton that handles share messages from the server and the share events around them.
 * OnMsgGetShareInfo branches on bossId: a boss share is stored in LatestBossShareInfo and may
 * start replay recording and a video download, while other shares go to the SDK as a link, video
 * or picture chosen by share_res_type. The try-share event later shows the share entry only when a
 * boss share is stored and the event's entity ID matches entityID, and it sets the first-share
 * flag in PlayerPrefs. Until that flag is set, each Check…ShareCondition method returns true;
 * after that, the value must reach a threshold.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Fish
{
    public class ShareMgr
    {
        /// <summary>
        /// Maps share keys to numbers. Only "hyyq" is read here, compared against currentShareType
        /// when a share fails.
        /// </summary>
        public static Dictionary<string, int> shareEventType = new Dictionary<string, int>{
                    {"", 0},
                    {"cj", 1},
                    {"hfs", 2},
                    {"hyyq", 3},
                    {"jjc", 4},
                    {"hdfx", 5},
                    {"hjlw", 6},
                    {"dtfx", 7},
                    {"fxzl", 8},
                    {"dns", 9},
                    {  "dnsup", 10},
                {  "xns", 11},

            };

        /// <summary>
        /// Created when the type is first used. The private constructor subscribes the event
        /// listeners then, once, for this instance.
        /// </summary>
        public static ShareMgr inst = new ShareMgr();

        public long gainChip = 0;
        public int entityID = 0;

        /// <summary>
        /// The boss share branch uses these fields, not the message's bossId, for the recording
        /// lookup and the video download.
        /// </summary>
        public int bossId = 0;
        public int round = 0;

        public int currentShareType = 0;

        public class BossShareData
        {
            public int BossID;

            public int ShareType;

            public string Title;

            public string Contents;

            public string URL;
        }
        /// <summary>
        /// Stays null until the first successful boss share, and OnEventTryShare does nothing while
        /// it is null.
        /// </summary>
        public BossShareData LatestBossShareInfo;

        /// <summary>
        /// Thresholds for the share checks once the first share is done.
        /// </summary>
        public int miniBossMul = 50;
        public int miniCaiShen = 340;

        public int shareTime = 0;

        public List<string> shareFrom = new List<string>() { "invite", "daily_task", "kill_boss" };

        public string curShareFrom;
        private const string STR_FIRST_SHARE_KEY = "STR_FIRST_SHARE_KEY";
        private ShareMgr()
        {
            EventCenter.Listen("weixin_share_success_ret", OnEventWechatShareSuccess);
            EventCenter.Listen("fisin_fenxiang_s", OnEventWechatShareSuccess);
            EventCenter.Listen("weixin_share_failed_ret", OnEventWechatShareFailed);
            EventCenter.Listen("evt_try_share", OnEventTryShare);
        }

        public void OnMsgGetShareInfo(MsgGetShareInfo info)
        {
            ShowLog($"Get share info frome server : CODE = {info.code} BossID = {info.bossId} ShareType = {info.share_res_type}");
            // A non-zero code stores nothing and shares nothing.
            if (info.code == 0)
            {
                if (info.bossId > 0) // For boss share
                {
                    LatestBossShareInfo = new BossShareData()
                    {
                        BossID = info.bossId,
                        ShareType = info.shareType,
                        Title = info.title,
                        Contents = info.contents,
                        URL = info.url,
                    };
                    // Recording needs all three: recording enabled on the server, the player's
                    // switch on, and the replay video share type.
                    if(ReplayKitMgr.Instance.ReplayServerStates && ReplayKitMgr.Instance.ReplayPlayerSettingStates && ReplayKitMgr.Instance.VideoShareType == ReplayKitMgr.EVideoShareType.ShareReplayVideo)
                    {
                        List<Config.RecordRound> rounds = Config.GetRecordRounds(bossId, round);
                        // An empty round list is only logged, and nothing is recorded.
                        if (rounds.Count == 0)
                        {
                            ShowLog($"BOSS: {bossId} Round: {round} Record data is empty.");
                        }
                        else
                        {
                            ShowLog($"开始录制视频 BOSS: {bossId} Round: {round}");
                            ReplayKitMgr.Instance.StartRecording(rounds);
                        }
                    }
                    // The download depends only on the server state, not on the player's switch.
                    if (ReplayKitMgr.Instance.ReplayServerStates)
                    {
                        FFmpegMgr.Instance.StartDownloadBossShareVideoFileToSandbox(bossId);
                    }
                    
                }
                else
                {
                    // Kept so the failure handler can tell which kind of share failed.
                    currentShareType = info.shareType;
                    if (info.share_res_type.Equals("html"))
                    {
                        Framework4Unity.Instance.sdkInterface.shareUrl(info.shareType, info.title, info.contents, info.url);
                    }
                    else if(info.share_res_type.Equals("video"))
                    {
                        Framework4Unity.Instance.sdkInterface.shareVideo(info.shareType, info.title, info.contents, info.url);
                    }
                    else if(info.share_res_type.Equals("png"))
                    {
                        // A png share from any source other than these two shares nothing.
                        if(info.from == "invite")
                        {
                            Framework4Unity.Instance.sdkInterface.sharePic(info.shareType, info.title, info.contents, Application.persistentDataPath + "/beauty_share.png");
                        }
                        else if(info.from == "kill_boss")
                        {
                            Framework4Unity.Instance.sdkInterface.sharePic(info.shareType, info.title, info.contents, Application.persistentDataPath + "/kill_boss.png");
                        }
                    }
                    else
                    {
                        Debug.LogError("Share res type is not support : " + info.share_res_type);
                    }
                }
            }
        }

        /// <summary>
        /// 统计微信分享成功
        /// </summary>
        /// <param name="msg"></param>
        private void OnEventWechatShareSuccess(object msg)
        {
            // 分享赠送的奖励 活动之类的奖励
            NetSender.SendShareReward("wx_share_3d_activity");
        }

        private void OnEventWechatShareFailed(object msg)
        {
            // Only a failed "hyyq" share shows a message. Other failures are silent.
            if (currentShareType == shareEventType["hyyq"])
            {
                MessageBox.Inst.Show("分享失败,请重试~");
            }
        }

        private void OnEventTryShare(params object[] arr)
        {
            if (LatestBossShareInfo == null)
            {
                ShowLog("Try share event : 保存的服务器数据为空");
                return;
            }
            // arr[0] must be a boxed int, or the cast throws InvalidCastException.
            int entityID = (int)arr[0];
            ShowLog($"Try share event : 发送的实体ID={entityID} 记录的实体ID={this.entityID}");
            if (entityID != this.entityID) return;
            ShowLog($"Try show share entry : ShareType = {LatestBossShareInfo.ShareType} BossID = {LatestBossShareInfo.BossID}");
            if(LatestBossShareInfo.BossID > 0) // Boss分享，显示分享的入口
            {
                // Loads the popup only when no active object named share_entry exists, so repeated
                // events do not stack copies.
                if (GameObject.Find("share_entry") == null)
                {
                    UIPopup.Load("ui_share", "share_entry", false);
                }
                EventCenter.Trigger("evt_show_share_dock");
                // From now on IsFirstShare is false, and the checks use the thresholds.
                PlayerPrefs.SetInt(STR_FIRST_SHARE_KEY, 1);
            }
        }
        
        public bool CheckBossShareCondition(float value)
        {
            if(IsFirstShare())
            {
                return true;
            }
            ShowLog($"Check boss share condition : {value} >? {miniBossMul}");
            // With miniBossMul at 50, a value of 49.5 fails and 50 passes.
            return value >= miniBossMul;
        }

        public bool Check1512ShareCondition(float value)
        {
            if (IsFirstShare())
            {
                return true;
            }
            ShowLog($"Check caishen share condition : {value} >? {miniCaiShen}");
            return value >= miniCaiShen;
        }

        /// <summary>
        /// Runs the same test against miniCaiShen as Check1512ShareCondition.
        /// </summary>
        public bool Check1534ShareCondition(float value)
        {
            if (IsFirstShare())
            {
                return true;
            }
            ShowLog($"Check caishen share condition : {value} >? {miniCaiShen}");
            return value >= miniCaiShen;
        }

        private bool IsFirstShare()
        {
            // A missing key reads as 0, which counts as the first share.
            return (PlayerPrefs.GetInt(STR_FIRST_SHARE_KEY, 0) == 0);
        }

        private void ShowLog(string log)
        {
            Debug.Log("[Replay] " + log);
        }
    }
}
