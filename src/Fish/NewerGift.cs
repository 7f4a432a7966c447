/*
 * Fills a scroll view with daily, weekly or monthly gift packages from ShopData and runs a refresh
 * countdown for that list. InitList puts one specific product first when present, inserts cannon
 * gifts for the daily list, and copies the remaining packages after them. Each Init method
 * computes an end time from the package countdown minus NewerShop.shopTick, the seconds elapsed
 * since the data arrived. SetCountdown then starts a one-second timer that formats the remaining
 * time. When new gift-store data arrives, the list for the current giftType is rebuilt.
 */
using UnityEngine;
using System.Collections.Generic;
using TMPro;

namespace Fish
{


public class NewerGift : MonoBehaviour
{
	public UIScrollView scrollView;
    public string giftType;
    public TextMeshProUGUI countdown;

    private long seconds;
    /// <summary>
    /// Unix-style end timestamp; seconds is the count that _OnCountdown decrements.
    /// </summary>
    private long endTime;

    FmodSound.FmodSoundStudioEmitter soundHandler;

    void Start()
    {
        if (Game.isLzlAudioOpen && !GameSound.inst.playGiftSound)
        {
            GameSound.inst.playGiftSound = true;
            soundHandler = Audio.PlayEffect("hostess_activity_libao");
        }
    }
    
    void OnEnable()
    {
        EventCenter.Listen("get_new_gift_store", OnEvtNewGiftStore);
    }

    void OnDisable()
    {
        if (soundHandler != null)
            soundHandler.Stop();
        CancelInvoke("_OnCountdown");
        EventCenter.Ignore("get_new_gift_store", OnEvtNewGiftStore);
    }

    void OnEvtNewGiftStore(object[] arr)
    { 
        // Ignores the event until the daily list exists.
        if (ShopData.inst.dayLists == null) return;

        // Resets the elapsed counter, since the countdown values just received are relative to
        // now.
        NewerShop.shopTick = 0;
        if (giftType == "dailyGift")
        {
            InitDailyGift();
        }
        else if (giftType == "weeklyGift")
        {
            InitWeeklyGift();
        }
        else
        {
            // Any other giftType, including the "monthlyGift" set by InitMonthGift, rebuilds the
            // monthly list.
            InitMonthGift();
        }
    }

    public void InitList(List<MsgNewGiftStore.Package> lists, bool insertCannonGift = false)
    {
        scrollView.Clear();

        // Reads the first element, so an empty list throws here.
        var first = lists[0];
        var firstIndex = 0;

        // This product goes into slot 0 at the origin, and the copies that follow start at slot 1.
        if (first.prodId == "TY28GIFTSTORE12001")
        {
            var obj = scrollView.Copy(0);
            var script = obj.GetComponent<ShopGiftItem>();
            obj.transform.localPosition = new Vector3(0, 0, 0);
            script.SetData(first);

            firstIndex = 1;
        }

        int giftNum = 0;
        if (insertCannonGift)
        {
            var gifts = CannonGift.GetValidProducts();
            giftNum = gifts.Count;
            for (int i = 0; i < giftNum; ++i)
            {
                scrollView.Load("ui_shop_newer", "cannon_gift_item", i + firstIndex).GetComponent<CannonGiftItem>().SetData(gifts[i]);
            }
        }

        for (int i = firstIndex; i < lists.Count; ++i)
        {
            // Example: with the special first item and 2 cannon gifts, the cannon gifts take slots
            // 1–2 and lists[1..3] take slots 3–5.
            var script = scrollView.Copy(i + giftNum).GetComponent<ShopGiftItem>();
            script.SetData(lists[i]);
        }
    }

    public void InitDailyGift()
    {
        giftType = "dailyGift";
        InitList(ShopData.inst.dayLists, true);

        // Subtracts shopTick because dayLists[0].countdown was measured when the data arrived;
        // e.g. 600 s received 20 s ago leaves 580 s.
        endTime = Utils.GetTimeStamp() + ShopData.inst.dayLists[0].countdown - NewerShop.shopTick;
        SetCountdown();
    }

    public void InitWeeklyGift()
    {
        giftType = "weeklyGift";
        InitList(ShopData.inst.weekLists);

        seconds = ShopData.inst.weekLists[0].countdown - NewerShop.shopTick;
        endTime = Utils.GetTimeStamp() + ShopData.inst.weekLists[0].countdown - NewerShop.shopTick;
        SetCountdown();
    }

    public void InitMonthGift()
    {
        giftType = "monthlyGift";
        InitList(ShopData.inst.monthLists);

        endTime = Utils.GetTimeStamp() + ShopData.inst.monthLists[0].countdown - NewerShop.shopTick;
        SetCountdown();
    }

    void SetCountdown(long _secondstmp = 0)
    {
        // An end time already in the past hides the label and starts no timer.
        long secondsNow = endTime - Utils.GetTimeStamp();

        if (secondsNow <= 0)
        {
            countdown.gameObject.SetActive(false);
            return;
        }

        // Cancels any running timer so that only one countdown decrements seconds.
        CancelInvoke("_OnCountdown");

        seconds = secondsNow;
        countdown.gameObject.SetActive(true);
        InvokeRepeating("_OnCountdown", 0f, 1f);
    }


    void _OnCountdown()
    {
        // Decrements before drawing, so the first text, drawn at once with zero delay, shows one
        // second less.
        seconds--;
        if (seconds <= 0)
        {
            countdown.gameObject.SetActive(false);
            CancelInvoke("_OnCountdown");
            return;
        }

        countdown.text = _FormatSeconds(seconds);
    }

    string _FormatSeconds(long seconds)
    {
        // More than one day shows days and hours, e.g. 90061 s gives 1 day and 1 hour; exactly
        // 86400 s falls through to the clock form.
        if (seconds > 3600 * 24)
        {
            return string.Format("{0}天{1}小时后礼包刷新", seconds / (3600 * 24), seconds % (3600 * 24) / 3600);
        }
        else
        {
            // Example: 3725 s gives 01:02:05.
            var hours = seconds / 3600;
            seconds -= hours * 3600;

            var mins = seconds / 60;
            seconds -= mins * 60;

            return string.Format("{0:D2}:{1:D2}:{2:D2}后礼包刷新", hours, mins, seconds);
        }
    }
}
}
