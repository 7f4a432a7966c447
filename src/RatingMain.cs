/*
 * Rating window. On Start it reports its opening with Rating.source and resets the source. The
 * rating button opens the SDK rating and sends five_star_praise type 1. The suggest button opens
 * the suggestion form. Both report and close.
 */
using UnityEngine;
using UnityEngine.UI;
using Fish;
using LitJson;

public class RatingMain : WindowBase
{
    void Start()
    {
        BI.Inst.ReportBi(120101, "proj_source", Rating.source);
        Rating.source = 0;
    }

    public void OnBtnRating()
    {
        Framework4Unity.Instance.sdkInterface.RatePraise();
        NetSender.SendFishMsg("game", "five_star_praise", "type", 1);
        BI.Inst.ReportBi(120102);
        CloseWindow();
    }

    public void OnBtnSuggest()
    {
        UIPopup.Load("ui_rating", "rating_suggest");
        BI.Inst.ReportBi(120103);
        CloseWindow();
    }
}
