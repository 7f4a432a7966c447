/*
 * Toggles a notice dot from gift-store data whenever either gift-store event fires, and once at
 * Start. When the new store is open, the dot reflects the first empty-value entry of the list that
 * giftType selects, or any of the three lists for another giftType. Otherwise it uses GameNotify's
 * shop-gift flag.
 */
using UnityEngine;

namespace Fish
{
public class NewerShopClientNotice : MonoBehaviour 
{
    public string giftType;
    public GameObject dot;

	void OnEnable()
    {
        EventCenter.Listen("get_gift_store", OnEvtNewGiftStore);
        EventCenter.Listen("get_new_gift_store", OnEvtNewGiftStore);

    }

    void OnDisable()
    {
        EventCenter.Ignore("get_gift_store", OnEvtNewGiftStore);
        EventCenter.Ignore("get_new_gift_store", OnEvtNewGiftStore);
    }

    void Start()
    {
        // Passes null to set the dot once at start; the handler does not read arr.
        OnEvtNewGiftStore(null);
    }

    void OnEvtNewGiftStore(object[] arr)
    {
        if (ShopData.inst.isNewStoreOpen)
        {
            if (giftType == "dailyGift")
                dot.SetActive(GetDayGiftFree());
            else if (giftType == "weeklyGift")
                dot.SetActive(GetWeekGiftFree());
            else if (giftType == "monthGift")
                dot.SetActive(GetMonthGiftFree());
            else
                dot.SetActive(GetDayGiftFree() || GetWeekGiftFree() || GetMonthGiftFree());
        }
        else
        {
            // With the new store closed, the dot follows GameNotify instead of the lists.
            dot.SetActive(GameNotify.Inst.GetNotifyShopGift());
        }
    }

    /// <summary>
    /// Returns false for a null list, or when no entry has an empty value.
    /// </summary>
    bool GetDayGiftFree()
    {
        if (ShopData.inst.dayLists == null)
            return false;

        foreach(var item in ShopData.inst.dayLists)
        {
            // Only the first entry with an empty value decides; later entries are never checked.
            if (item.value == "")
            {
                return !item.soldOut;
            }
        }

        return false;
    }

    bool GetWeekGiftFree()
    {
        if (ShopData.inst.weekLists == null)
            return false;

        foreach (var item in ShopData.inst.weekLists)
        {
            if (item.value == "")
            {
                return !item.soldOut;
            }
        }

        return false;
    }

    bool GetMonthGiftFree()
    {
        if (ShopData.inst.monthLists == null)
            return false;

        foreach (var item in ShopData.inst.monthLists)
        {
            if (item.value == "")
            {
                return !item.soldOut;
            }
        }

        return false;
    }
}
}
