/*
 * Shares the activity page, logging the share, and on start fetches the share image into native
 * storage so it is ready.
 */
using UnityEngine;

namespace Fish
{
    public class ActivityShare : MonoBehaviour
    {
        public void OnBtnShare()
        {
            // Share source is the first configured entry; its meaning comes from ShareMgr.
            NetSender.SendShareInfo("wx_share_3d_activity", ShareMgr.inst.shareFrom[0], 0); //分享活动页面，分享来源 活动
            NetSender.ReportNotify("wx_share_3d_activity");//分享日志
        }

        void Start()
        {
            Utils.HttpImgPngToNative("https://cdn.share.example/u3d/web/share/fish_share.jpg");
        }
    }
}
