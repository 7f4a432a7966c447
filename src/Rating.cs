/*
 * Holds the static source and message-box flag shared with the rating windows. When the window
 * starts, it waits 3 s, opens "rating_main_android" and destroys itself.
 */
using UnityEngine;
using UnityEngine.UI;
using Fish;
using LitJson;

public class Rating : WindowBase
{
    public enum Source
    {
        /// <summary>
        /// Values start at 1, so 0 means no source; the rating windows reset it to 0 after
        /// reporting.
        /// </summary>
        CatchCrocodile =1,
        CatchMermaid,
        CatchTurtle,
        Lottery,
        MiniGame,
    }
    public static Source source;
    public static bool showMessageBox = false;//app评审收到消息后是否提示

    void Start ()
    {
        Invoke("PopupMainAndroid", 3f);
    }

    void PopupMain()
    {
        UIPopup.Load("ui_rating", "rating_main");
        Destroy(gameObject);
    }

    void PopupMainAndroid()
    {
        UIPopup.Load("ui_rating", "rating_main_android");
        Destroy(gameObject);
    }
}
