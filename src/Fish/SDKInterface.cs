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

        /// <summary>
        /// Opens customer service; vipFlag "1" gives the VIP line.
        /// </summary>
        public void ShowElva(string vipFlag, int vipLevel)
        {
            bridge.CallStatic("showElva", vipFlag, vipLevel);
        }
    }
}
