using UnityEngine;

namespace Fish
{
    /// <summary>
    /// The phone platform's SDK (store rating, customer service ...), reached through its native
    /// bridge class.
    /// </summary>
    public class SDKInterface
    {
        private AndroidJavaClass bridge = new AndroidJavaClass("com.game.sdk.SdkBridge");

        /// <summary>
        /// Opens the store's rating page.
        /// </summary>
        public void RatePraise()
        {
            bridge.CallStatic("ratePraise");
        }

        public void DeleteAccount()
        {
            bridge.CallStatic("deleteAccount");
        }

        /// <summary>
        /// Above 0 when the player allows the game's notifications.
        /// </summary>
        public int IsAllowedNotification()
        {
            return bridge.CallStatic<int>("isAllowedNotification");
        }

        /// <summary>
        /// Opens the phone's notification settings for the game.
        /// </summary>
        public void RequestNotificationPerm()
        {
            bridge.CallStatic("requestNotificationPerm");
        }

        /// <summary>
        /// Schedules a local notification delayMs from now; a later one with the same alarm id
        /// replaces it. param comes back when the player opens the game from it.
        /// </summary>
        public void PushLocalNotification(int alarmId, int delayMs, string title, string subTitle, string content, string param)
        {
            bridge.CallStatic("pushLocalNotification", alarmId, delayMs, title, subTitle, content, param);
        }

        public void CancelLocalNotification(int alarmId)
        {
            bridge.CallStatic("cancelLocalNotification", alarmId);
        }

        /// <summary>
        /// The param of the notification the game was opened from, if any.
        /// </summary>
        public string GetNotificationParam()
        {
            return bridge.CallStatic<string>("getNotificationParam");
        }

        public void shareUrl(int shareType, string title, string contents, string url)
        {
            bridge.CallStatic("shareUrl", shareType, title, contents, url);
        }

        public void shareVideo(int shareType, string title, string contents, string url)
        {
            bridge.CallStatic("shareVideo", shareType, title, contents, url);
        }

        public void sharePic(int shareType, string title, string contents, string path)
        {
            bridge.CallStatic("sharePic", shareType, title, contents, path);
        }

        public void SaveVideoToGallery(string path)
        {
            bridge.CallStatic("saveVideoToGallery", path);
        }

        /// <summary>
        /// Opens the app ("weixin", "qq", "douyin") to share from the phone's album.
        /// </summary>
        public void OpenApp(string appCode)
        {
            bridge.CallStatic("openApp", appCode);
        }

        /// <summary>
        /// Opens customer service; vipFlag "1" gives the VIP line.
        /// </summary>
        public void ShowElva(string vipFlag, int vipLevel)
        {
            bridge.CallStatic("showElva", vipFlag, vipLevel);
        }
    }
}
