/*
 * Rating window for Android. The rating button records the time and asks the server for the
 * feedback URL. When the app resumes after that, an absence longer than 5 s claims the reward and
 * closes the window; a shorter one shows a prompt. The suggest button opens the SDK help with a
 * VIP flag.
 */
using UnityEngine;
using UnityEngine.UI;
using Fish;
using LitJson;
using System;

public class RatingMainAndroid : WindowBase
{
    bool CutToBack = false;
    DateTime startTime;

    void Start()
    {
        BI.Inst.ReportBi(120101, "proj_source", Rating.source);
        Rating.source = 0;
    }

    public void OnBtnRating()
    {
        startTime = DateTime.Now;
        // The flag lets only the first resume after a button press be checked; later pauses and
        // resumes do nothing.
        CutToBack = true;
        NetSender.SendFishMsg("game", "get_tu_cao_url");
        BI.Inst.ReportBi(120102);
    }

    public void OnBtnSuggest()
    {
        ShowHelp();
        BI.Inst.ReportBi(120103);
        CloseWindow();
    }

    public void BtnClose()
    {
        BI.Inst.ReportBi(120104);
        Destroy(gameObject);
    }

    private void OnApplicationPause(bool paused)
    {
        if (!paused)
        {
            if (CutToBack)
            {
                CutToBack = false;
                DateTime endTime = DateTime.Now;
                // Whole seconds, truncated: 5.9 s reads as 5, which is not over 5, so the prompt
                // shows.
                if (this.GetSubSeconds(startTime, endTime) > 5)
                {
                    NetSender.SendFishMsg("game", "reward_tu_cao");
                    BI.Inst.ReportBi(120105);
                    CloseWindow();
                }
                else
                {
                    MessageBox.Inst.Show("需要完成评分才能领奖哦！");
                }
            }
        }
    }

    private int GetSubSeconds(DateTime startTimer, DateTime endTimer)
    {
        TimeSpan startTimeSpan = new TimeSpan(startTimer.Ticks);
        TimeSpan endTimeSpan = new TimeSpan(endTimer.Ticks);
        // Duration makes the difference non-negative even if the clock moved backwards.
        TimeSpan subTimeSpan = endTimeSpan.Subtract(startTimeSpan).Duration();
        return (int)subTimeSpan.TotalSeconds;
    }

    private void ShowHelp()
    {
        // "1" goes to super VIPs, and to players with super_vip == -1 at VIP level 3 or above;
        // everyone else gets "0".
        if(Me.super_vip > 0 || (Me.super_vip == -1 && Me.vipLevel >= 3))
        {
            Framework4Unity.Instance.sdkInterface.ShowElva("1", Me.vipLevel);
        }
        else
        {
            Framework4Unity.Instance.sdkInterface.ShowElva("0", Me.vipLevel);
        }
        
    }
}
