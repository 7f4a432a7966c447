/*
 * Fills one reward slot from a MsgGiftItem: the count text, the icon sprite, itemType and the
 * property event id. When the slot is disabled, that id is sent with event_add_property, so hiding
 * or destroying the slot is what fires the property update. Items whose config has light_effect2
 * set to 1 or 2 show a derive prefab after 1 s and a lasting light 0.5 s after that.
 */
using LitJson;
using UnityEngine;
using UnityEngine.UI;
using Fish;

public class GameRewardItem : MonoBehaviour
{
    public enum ItemType
    {
        gold,
        diamond,
        medal,
        item
    }

    /// <summary>
    /// Raw count kept for the duration text and for registering the property event.
    /// </summary>
    long count = 0;
    public Image icon;
    public Text num;
    public ItemType itemType = ItemType.gold;

    /// <summary>
    /// Zero until SetItemData runs, so a slot disabled without data triggers the event with 0.
    /// </summary>
    int evtId = 0;

    Config.Item itemInfo;

    public GameObject lightCheng;
    public GameObject lightZi;

    public void SetItemData(MsgGiftItem itm)
    {
        num.text = Utils.AbbrWan(itm._count);

        count = itm._count;

        // For ids 3901 to 3911 the count is shown as whole days of 24: 48 shows "2天" and 50 shows
        // "2天". A count of 999999 or more shows "永久" instead.
        if (itm._id >= 3901 && itm._id <= 3911)
        {
            if(count >= 999999)
            {
                num.text = "永久";
            }
            else
            {
                num.text = (count / 24).ToString() + "天";
            }
        }

        Debug.Log("lucky GameRewardItem . evtId:" + itm._evtId);

        // An id of -1 registers a new property event (6f, count, item id) and keeps the returned
        // id. An id of -2 is stored as -1, and any other value is reused as given.
        if (itm._evtId == -1)
        {
            evtId = HandlerPlayerProperty.inst.RegisterPropertyEvent(6f, count, itm._id);
        }
        else
        {
            if (itm._evtId == -2)
            {
                evtId = -1;
            }
            else
            {
                evtId = itm._evtId;
            }
        }

        //金币
        if (itm._id == 101)
        {
            icon.sprite = Asset.LoadSprite("atlas_icon", "icon_gold5");
            itemType = ItemType.gold;
        }
        //钻石
        else if (itm._id == 102)
        {
            icon.sprite = Asset.LoadSprite("atlas_icon", "icon_diamond4");
            itemType = ItemType.diamond;
        }
        //勋章
        else if (itm._id == 103)
        {
            icon.sprite = Asset.LoadSprite("atlas_icon", "icon_medal");
            itemType = ItemType.medal;
        }
        //激光
        else if (itm._id == 3104)
        {
            icon.sprite = Asset.LoadSprite("atlas_icon", "icon_fury_none");
            itemType = ItemType.medal;
        }
        else if (Config.GetItem(itm._id) != null)
        {
            //道具
            itemInfo = Config.GetItem(itm._id);
            var sprite = Asset.LoadSprite("atlas_icon", itemInfo.icon);
            // Falls back to the large icon when the atlas has no sprite under the small icon name.
            if (sprite == null)
            {
                sprite = Asset.LoadSprite("atlas_icon", itemInfo.bigIcon);
            }
            icon.sprite = sprite;
            itemType = ItemType.item;
            // Any nonzero value schedules the effect, but only 1 and 2 produce anything in
            // ShowLightDerive and ShowLightEffect.
            if (itemInfo.light_effect2 != 0)
            {
                Invoke("ShowLightDerive", 1f);
            }
        }

        // Applied to every item, including ones whose icon was not changed above.
        icon.transform.localScale = new Vector3(0.8f, 0.8f, 1f);
    }

    void OnDisable()
    {
        EventCenter.Trigger(PropertyEvents.event_add_property, evtId);
    }

    void ShowLightDerive()
    {
        if (itemInfo.light_effect2 == 1)
        {
            // The derive prefab is parented to the icon and removed after 2 s. Value 1 uses the
            // "cheng" prefab and lightCheng; value 2 uses the "zi" prefab and lightZi.
            Destroy(Asset.LoadPrefab(icon.transform, "ui_common", "reward_5_derive_cheng", true), 2f);
            
        }

        if (itemInfo.light_effect2 == 2)
        {
            Destroy(Asset.LoadPrefab(icon.transform, "ui_common", "reward_5_derive_zi", true), 2f);
        }

        // The lasting light appears 1.5 s after SetItemData in total.
        Invoke("ShowLightEffect", 0.5f);
    }

    void ShowLightEffect()
    {
        if (itemInfo.light_effect2 == 1)
        {
            lightCheng.SetActive(true);
        }

        if (itemInfo.light_effect2 == 2)
        {
            lightZi.SetActive(true);
        }
    }
}
