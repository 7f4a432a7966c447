/*
 * Manages push-gift rewards and local mobile notifications through one shared instance.
 * SendUpdateGiftInfoMessage asks the server for gift state, and HandleGiftInfoMessage stores the
 * code, state and next time, then raises "evt_push_gift_update". SendGetGiftMessage claims the
 * gift; HandleGetGiftMessage shows the rewards, resets State and requests fresh gift info.
 * HandlePushNoticeInfoMessage rebuilds the Notices list and schedules or cancels each local
 * notification through the SDK interface. Per-type on/off toggles are kept in PlayerPrefs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using LitJson;
using Newtonsoft.Json.Linq;
using Random = UnityEngine.Random;

namespace Fish
{
    public class ActivityPushGiftModel : MsgBase
    {
        public static ActivityPushGiftModel inst = new ActivityPushGiftModel();

        /// <summary>
        /// Starts at -1 until the first gift-info reply arrives. It then holds the server result
        /// code, including non-zero codes, so callers can tell an error apart from no reply yet.
        /// </summary>
        public int ErrorCode { get; private set; } = -1;
        public readonly List<NoticeWrapper> Notices = new List<NoticeWrapper>();

        /// <summary>
        /// Starts at 1, so IsGetReward reports true before any server reply. A successful claim
        /// also sets it back to 1.
        /// </summary>
        private int State = 1;
        private long RewardTS = 0;

        /// <summary>
        /// Turns a server reward name and count into a config item that the reward popup can show.
        /// </summary>
        public class RewardItem
        {
            public Config.Item Item { get; private set; }
            public int Count { get; private set; }

            public RewardItem(string name, int count)
            {
                // The item's display name is replaced by its localized string on the object
                // returned from Utils.GetItem.
                Item = Utils.GetItem(name);
                Item.itemName = Config.Str(Item.itemName);
                // The three currency names get fixed ids so MsgGiftItem can carry them; for
                // example "user:diamond" becomes id 102. Any other name keeps the id from
                // Utils.GetItem.
                if (name == "user:chip")
                {
                    Item.itemId = 101;
                }
                else if (name == "user:diamond")
                {
                    Item.itemId = 102;
                }
                else if (name == "user:coupon")
                {
                    Item.itemId = 103;
                }
                Count = count;
            }
        }

        /// <summary>
        /// Holds one server push entry. Its values are only set in the constructor.
        /// </summary>
        public class NoticeWrapper
        {
            public EPushNotificationType NoticeType { get; private set; }
            public string Title { get; private set; }
            public string SubTitle { get; private set; }
            public string Content { get; private set; }
            public string UI { get; private set; }
            public float RemainSeconds { get; private set; }
            public bool IsPushNotice { get; private set; }
            public NoticeWrapper(EPushNotificationType noticeType, string title, string subTitle, string content, string ui, float remainSeconds, bool isPushNotice)
            {
                NoticeType = noticeType;
                Title = title;
                SubTitle = subTitle;
                Content = content;
                UI = ui;
                RemainSeconds = remainSeconds;
                IsPushNotice = isPushNotice;
            }
        }

        public bool IsGetReward()
        {
            return State == 1;
        }

        /// <summary>
        /// The SDK returns an int; any value above zero counts as allowed.
        /// </summary>
        public bool IsEnableNotification()
        {
            return Framework4Unity.Instance.sdkInterface.IsAllowedNotification() > 0;
        }

        public void OpenMobileNotificationView()
        {
            Framework4Unity.Instance.sdkInterface.RequestNotificationPerm();
        }

        public void PushMobileNotification(int alarmId, int delaySeconds, string title, string subTitle, string content, string param)
        {
            // The SDK takes milliseconds, so delaySeconds is scaled; a delay of 30 becomes 30000.
            Framework4Unity.Instance.sdkInterface.PushLocalNotification(alarmId, delaySeconds * 1000, title, subTitle, content, param);
        }

        public void CancelMobileNotification(int alarmId)
        {
            Framework4Unity.Instance.sdkInterface.CancelLocalNotification(alarmId);
        }

        /// <summary>
        /// SDK failures are logged and turned into an empty string, so callers only need to handle
        /// empty, not exceptions.
        /// </summary>
        public string GetNotificationParam()
        {
            try
            {
                return Framework4Unity.Instance.sdkInterface.GetNotificationParam();
            }
            catch (Exception e)
            {
                Debug.LogError($"GetNotificationParam failed : {e}");
                return string.Empty;
            }
        }

        /// <summary>
        /// 推送信息接收
        /// </summary>
        /// <param name="msgObj"></param>
        public void HandleGiftInfoMessage(object msgObj)
        {
            // Messages that are not JSON objects are ignored without changing any state.
            var jsonObj = msgObj as JObject;
            if (null == jsonObj)
            {
                return;
            }

            var resultObj = (JObject)jsonObj.GetValue("result");
            // The code is stored before it is checked, so a failing reply still updates ErrorCode
            // while State and RewardTS keep their old values.
            ErrorCode = Int(resultObj, "code");
            if (ErrorCode != 0)
            {
                return;
            }

            // The success payload is read from "res" here, while the push-notice reply uses "ret".
            var retObj = (JObject)resultObj.GetValue("res");
            State = Int(retObj, "state");
            RewardTS = Long(retObj, "next_ts");

            EventCenter.Trigger("evt_push_gift_update");
        }

        /// <summary>
        /// 获得通知礼包
        /// </summary>
        /// <param name="msgObj"></param>
        public void HandleGetGiftMessage(object msgObj)
        {
            var jsonObj = msgObj as JObject;
            if (null == jsonObj)
            {
                return;
            }

            var resultObj = (JObject)jsonObj.GetValue("result");
            // On a failed claim a tip is shown and State is left unchanged.
            if (Int(resultObj, "code") != 0)
            {
                MessageTip.Inst.Show("领取通知礼包失败！");
                return;
            }

            // 礼包奖励
            var rewardItems = new List<RewardItem>();
            // The cast assumes "res" is present on success. A missing "rewards" array yields no
            // reward items, and then no popup is shown.
            var itemsObj = (JArray)((JObject)resultObj.GetValue("res")).GetValue("rewards");
            if (null != itemsObj)
            {
                for (var i = 0; i < itemsObj.Count; ++i)
                {
                    JObject msg = (JObject)itemsObj[i];
                    var count = Int(msg, "count");
                    var reward = new RewardItem(String(msg, "name"), count);
                    rewardItems.Add(reward);
                }
            }

            if (rewardItems.Count > 0)
            {
                // Reward items are turned into gift messages by item id and count, so currency
                // rewards rely on the 101/102/103 ids set in RewardItem.
                var msgItms = new List<MsgGiftItem>(rewardItems.Count);
                for (var i = 0; i < rewardItems.Count; ++i)
                {
                    var msgItem = new MsgGiftItem(rewardItems[i].Item.itemId, rewardItems[i].Count);
                    msgItms.Add(msgItem);
                }

                GameReward.Inst.ShowReward(msgItms);
            }

            // State is set back to 1 right away. The request that follows asks the server for the
            // current gift state and next time.
            State = 1;

            SendUpdateGiftInfoMessage();
        }

        /// <summary>
        /// 推送通知信息接收
        /// </summary>
        /// <param name="msgObj"></param>
        public void HandlePushNoticeInfoMessage(object msgObj)
        {
            var jsonObj = msgObj as JObject;
            if (null == jsonObj)
            {
                return;
            }

            var resultObj = (JObject)jsonObj.GetValue("result");
            // On a non-zero code the error is logged and Notices is not cleared, so the previous
            // list stays in place.
            var errorCode = Int(resultObj, "code");
            if (errorCode != 0)
            {
                Debug.LogError($"HandlePushNoticeInfoMessage error code : {errorCode}");
                return;
            }

            // The list is cleared only after a good reply, so it always holds exactly the entries
            // of the latest successful reply.
            Notices.Clear();

            var retObj = (JObject)resultObj.GetValue("ret");
            var noticeListObj = (JArray)retObj.GetValue("push_list");
            if (null != noticeListObj)
            {
                for (var i = 0; i < noticeListObj.Count; ++i)
                {
                    JObject msg = (JObject)noticeListObj[i];
                    var id = Int(msg, "id");
                    var title = String(msg, "title");
                    var subTitle = String(msg, "sub_title");
                    var content = String(msg, "content");
                    var ui = String(msg, "ui");
                    // remain_seconds serves as both the notice countdown and the local
                    // notification delay in seconds.
                    var remainSecond = Int(msg, "remain_seconds");
                    var isPush = Int(msg, "push") > 0;

                    // The server id is cast straight to the enum, and that same id is used as the
                    // alarm id and as the notification parameter string.
                    EPushNotificationType noticeType = (EPushNotificationType)id;

                    var notice = new NoticeWrapper(noticeType, title, subTitle, content, ui, remainSecond, isPush);
                    Notices.Add(notice);

                    // When the OS does not allow notifications, nothing is scheduled or cancelled,
                    // but the notice is still kept in Notices.
                    if (IsEnableNotification())
                    {
                        // A notification is scheduled only when the player's toggle for this type
                        // is on and the server marks the entry for push. In every other case any
                        // existing alarm with this id is cancelled.
                        if (GetPlayerPrefsToggleState(noticeType) && notice.IsPushNotice)
                        {
                            PushMobileNotification(id, remainSecond, title, subTitle, content, id.ToString());
                        }
                        else
                        {
                            CancelMobileNotification(id);
                        }
                    }
                }
            }
        }

        public void SendUpdateGiftInfoMessage()
        {
            NetCenter.Send(NetSender.WrapTableMsg("game", "push_gift_info").jobj);
        }

        public void SendGetGiftMessage()
        {
            NetCenter.Send(NetSender.WrapTableMsg("game", "get_push_gift_reward").jobj);
        }

        ////////////////////   Private Method   ////////////////////

        /// <summary>
        /// 处理通知参数
        /// </summary>
        /// <param name="param"></param>
        private void ProcessNotificationParam(string param)
        {
            // The parameter is the notice id string set by PushMobileNotification. Empty or
            // non-numeric values are ignored.
            if (string.IsNullOrEmpty(param))
            {
                return;
            }

            int noticeType;
            if (!int.TryParse(param, out noticeType))
            {
                return;
            }

            // Only SignPush has an action, which opens the activity view on the theme_task page.
            // Other types do nothing.
            switch ((EPushNotificationType)noticeType)
            {
                case EPushNotificationType.SignPush:
                    {
                        EventCenter.Trigger("evt_show_activity", new object[]{"activity", "theme_task"});
                    }
                    break;
            }
        }

        public static bool GetPlayerPrefsToggleState(EPushNotificationType noticeType)
        {
            int type = (int)noticeType;
            // Types 10012 to 10018 share a single toggle stored under Incubate1's key, so one
            // setting covers the whole range.
            if (type >= 10012 && type <= 10018)
            {
                noticeType = EPushNotificationType.Incubate1;
            }

            // A missing key defaults to 1, so a type counts as enabled until the player turns it
            // off.
            return PlayerPrefs.GetInt(GetPlayerPrefsKey(noticeType), 1) > 0;
        }

        /// <summary>
        /// The key is built from the type exactly as passed, with no 10012–10018 grouping applied.
        /// </summary>
        public static void SetPlayerPrefsToggleState(EPushNotificationType noticeType, bool state)
        {
            PlayerPrefs.SetInt(GetPlayerPrefsKey(noticeType), state ? 1 : 0);
        }

        private static string GetPlayerPrefsKey(EPushNotificationType noticeType)
        {
            return $"PUSH_NOTICE_TYPE_{(int)noticeType}";
        }
    }
}
