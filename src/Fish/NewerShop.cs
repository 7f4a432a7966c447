/*
 * Runs the new-player shop window, with three coin tabs and three gift-package tabs chosen by
 * index. InitScrollView clears the scroll content and either fills it with ShopItem prefabs or
 * loads a NewerGift panel. It then shows the player's VIP progress. OnBtnTab builds the tab and
 * swaps sprites: the new tab gets one sprite pair, and ChangeTabImg gives the other pair to the
 * tab just left. The static shopType remembers the tab, so buy, end and change-tab events can
 * rebuild or switch it. The static shopTick counts seconds while the window is enabled, which
 * NewerGift subtracts from its countdowns.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;


namespace Fish
{


public class NewerShop : WindowBase
{
	/// <summary>
	/// Numeric values match the btnIdx passed to OnBtnTab; None (0) builds nothing.
	/// </summary>
	public enum ShopType
	{
		None,

		DayGift = 1,
        WeekGift = 2,
        MonthGift = 3,

        Chip = 4,
        Diamond = 5,
        Conch = 6
	}

	public ScrollRect scrollRect;
	public Button btnGold;
	public Button btnDiamond;
	public Button btnCoupon;

	public Button btnDayGift;
	public Button btnWeekGift;
	public Button btnMonthGift;

	public Image textGold;
	public Image textDiamond;
	public Image textCoupon;

	public Image textDayGift;
	public Image textWeekGift;
	public Image textMonthGift;

	/// <summary>
	/// Tab shown before the current one; ChangeTabImg restores its sprites. It starts at None, so
	/// the first switch restores nothing.
	/// </summary>
	int preIndex = 0;   // 默认值
	int curIndex = 0;
	public Slider slideVip;
	public Text textCurVip;

	public Text textNextVip;

	public Text textMoreCharge;

	public Text textVip;

    public TextMeshProUGUI textHigh;

    public GameObject vipInfo;

    public Text vipPro; 

    public NewerGift gift;

    /// <summary>
    /// Last tab built. Event handlers rebuild it without knowing which button was pressed.
    /// </summary>
    public static ShopType shopType;
    /// <summary>
    /// Seconds since OnEnable or since gift data last arrived, because NewerGift resets it then.
    /// </summary>
    public static long shopTick = 0;

    void OnEnable()
    { 
        shopTick = 0;
        InvokeRepeating("ShopTick", 1f, 1f);

        EventCenter.Listen("shop_charge_success", OnEvtBuySuccess);
        EventCenter.Listen("shop_change_close", OnEventShopClose);
        EventCenter.Listen("shop_change_tab", OnEvtChangeTab);
        EventCenter.Listen("evt_gunbox_end", OnEventGunboxEnd);
    }

    void OnDisable()
    {
        shopTick = 0;
        CancelInvoke("ShopTick");

        EventCenter.Ignore("shop_charge_success", OnEvtBuySuccess);
        EventCenter.Ignore("shop_change_close", OnEventShopClose);
        EventCenter.Ignore("shop_change_tab", OnEvtChangeTab);
        EventCenter.Ignore("evt_gunbox_end", OnEventGunboxEnd);
    }

    private void OnEvtBuySuccess(params object[] arr)
    {
        if (gift != null)
        {
            Destroy(gift.gameObject);
            gift = null;
        }
            
        // Rebuilds the current tab so that quantities and lists reflect the purchase.
        InitScrollView(shopType);
    }

    private void OnEventShopClose(params object[] arr)
    {
        // Asks other UI to refresh before this window closes.
        EventCenter.Trigger("MAGIC_UI_REFRESH");
        Destroy(gameObject);
    }

    void InitScrollView(ShopType type)
    {
        shopType = type;
		// clear content
		var content = scrollRect.content;
		// DestroyImmediate removes the children now, so the items added below never mix with the
		// old ones before the end of the frame.
		for (int i = content.childCount - 1; i >= 0; --i)
			DestroyImmediate(content.GetChild(i).gameObject);
        if (gift != null)
        {
            Destroy(gift.gameObject);
            gift = null;
        }

		switch (type)
		{
			case ShopType.Chip:     // 金币
				for (int i = 0; i < ShopData.inst.chipList.Count; ++i)
				{
					Asset.LoadPrefab<ShopItem>(scrollRect.content.transform, "ui_shop_newer", "newer_shop_item").SetChipItemData(ShopData.inst.chipList[i]);
				}
				break;
			case ShopType.Diamond:  // 钻石
				for (int i = 0; i < ShopData.inst.diamondList.Count; ++i)
				{
					Asset.LoadPrefab<ShopItem>(scrollRect.content.transform, "ui_shop_newer", "newer_shop_item").SetDiamondItemData(ShopData.inst.diamondList[i]);
				}
				break;
			case ShopType.Conch:       // 话费券
				for (int i = 0; i < ShopData.inst.conchList.Count; ++i)
				{
					Asset.LoadPrefab<ShopItem>(scrollRect.content.transform, "ui_shop_newer", "newer_shop_item").SetConchItemData(ShopData.inst.conchList[i]);
				}
				break;
			case ShopType.DayGift:   // 每日直购礼包
                // Gift tabs load one NewerGift panel under anchor rather than items in the scroll
                // content; the previous panel was destroyed above.
                gift = Asset.LoadPrefab<NewerGift>(anchor.transform, "ui_shop_newer", "newer_shop_gift");
                if (gift != null) gift.InitDailyGift();
				break;
			case ShopType.WeekGift:   // 每周直购礼包
                gift = Asset.LoadPrefab<NewerGift>(anchor.transform, "ui_shop_newer", "newer_shop_gift");
                if (gift != null) gift.InitWeeklyGift();
				break;
            case ShopType.MonthGift:   // 每月直购礼包
                gift = Asset.LoadPrefab<NewerGift>(anchor.transform, "ui_shop_newer", "newer_shop_gift");
                if (gift != null) gift.InitMonthGift();
                break;

		}

        // At vipLevel 9 only textHigh is shown and the progress block is hidden.
        if (Me.vipLevel == 9)
        {
            textHigh.gameObject.SetActive(true);
            vipInfo.SetActive(false);
            return;
        }

        textHigh.gameObject.SetActive(false);
        vipInfo.SetActive(true);

        textCurVip.text = "VIP" + Me.vipLevel;
		textNextVip.text = "VIP" + (Me.vipLevel + 1);

        // Experience is shown divided by 10. Example: 250 of 1000 shows "25/100", a slider of 0.25
        // and 75 more to charge.
        vipPro.text = (Me.vipExp/10) + "/" + (Me.vipExpNext/10);
		slideVip.value = (float)Me.vipExp / Me.vipExpNext;
		textMoreCharge.text = ((Me.vipExpNext - Me.vipExp) / 10).ToString();

		textVip.text = "VIP" + (Me.vipLevel + 1);
		textMoreCharge.transform.localPosition = new Vector3(-266.7f, -205.8f, 0);
		textVip.transform.localPosition = new Vector3(-96.1f, -206.9f, 0);

	}

	public void OnBtnTab(int btnIdx)
	{
		// Clicking the current tab again does nothing. curIndex starts at 0, so OnBtnTab(0) never
		// builds anything.
		if (curIndex == btnIdx) return;
        curIndex = btnIdx;
        InitScrollView((ShopType)btnIdx);

        switch (btnIdx)
		{
            case (int)ShopType.DayGift:
                // The newly selected tab gets the common button sprite and the white text sprite.
                btnDayGift.image.sprite = Asset.LoadSprite("atlas_shop_new", "shop_btn_blue_common");
                textDayGift.sprite = Asset.LoadSprite("atlas_shop_newer", "shop_txt_white_day");
                textDayGift.SetNativeSize();
                break;
            case (int)ShopType.WeekGift:
                btnWeekGift.image.sprite = Asset.LoadSprite("atlas_shop_new", "shop_btn_blue_common");
                textWeekGift.sprite = Asset.LoadSprite("atlas_shop_newer", "shop_txt_white_week");
                textWeekGift.SetNativeSize();
                break;
            case (int)ShopType.MonthGift:
                btnMonthGift.image.sprite = Asset.LoadSprite("atlas_shop_new", "shop_btn_blue_common");
                textMonthGift.sprite = Asset.LoadSprite("atlas_shop_newer", "shop_txt_white_month");
                textMonthGift.SetNativeSize();
                break;
			case (int)ShopType.Chip:
				btnGold.image.sprite = Asset.LoadSprite("atlas_shop_new", "shop_btn_blue_common");
                textGold.sprite = Asset.LoadSprite("atlas_shop_new", "shop_txt_white_coin");
				textGold.SetNativeSize();
				break;
			case (int)ShopType.Diamond:
				btnDiamond.image.sprite = Asset.LoadSprite("atlas_shop_new", "shop_btn_blue_common");
                textDiamond.sprite = Asset.LoadSprite("atlas_shop_new", "shop_txt_white_diamond");
				textDiamond.SetNativeSize();
				break;
			case (int)ShopType.Conch:
				btnCoupon.image.sprite = Asset.LoadSprite("atlas_shop_new", "shop_btn_blue_common");
                textCoupon.sprite = Asset.LoadSprite("atlas_shop_new", "shop_txt_white_counting");
				textCoupon.SetNativeSize();
				break;
		}

		// Must run after curIndex is updated, because ChangeTabImg copies curIndex into preIndex.
		ChangeTabImg();
	}

	public void OnBtnVip()
	{
		Destroy(gameObject);
		UIPopup.Load("ui_lobby", "vip");
	}

	private void ChangeTabImg()
	{
        // The tab just left gets the press button sprite and the blue text sprite.
        switch (preIndex)
		{
            case (int)ShopType.DayGift:
                btnDayGift.image.sprite = Asset.LoadSprite("atlas_shop_new", "shop_btn_blue_press");
                textDayGift.sprite = Asset.LoadSprite("atlas_shop_newer", "shop_txt_blue_day");
                textDayGift.SetNativeSize();
                break;
            case (int)ShopType.WeekGift:
                btnWeekGift.image.sprite = Asset.LoadSprite("atlas_shop_new", "shop_btn_blue_press");
                textWeekGift.sprite = Asset.LoadSprite("atlas_shop_newer", "shop_txt_blue_week");
                textWeekGift.SetNativeSize();
                break;
            case (int)ShopType.MonthGift:
                btnMonthGift.image.sprite = Asset.LoadSprite("atlas_shop_new", "shop_btn_blue_press");
                textMonthGift.sprite = Asset.LoadSprite("atlas_shop_newer", "shop_txt_blue_month");
                textMonthGift.SetNativeSize();
                break;
            case (int)ShopType.Chip:
				btnGold.image.sprite = Asset.LoadSprite("atlas_shop_new", "shop_btn_blue_press");
                textGold.sprite = Asset.LoadSprite("atlas_shop_new", "shop_txt_blue_coin");
				textGold.SetNativeSize();
				break;
			case (int)ShopType.Diamond:
				btnDiamond.image.sprite = Asset.LoadSprite("atlas_shop_new", "shop_btn_blue_press");
                textDiamond.sprite = Asset.LoadSprite("atlas_shop_new", "shop_txt_blue_diamond");
				textDiamond.SetNativeSize();
				break;
			case (int)ShopType.Conch:
				btnCoupon.image.sprite = Asset.LoadSprite("atlas_shop_new", "shop_btn_blue_press");
                textCoupon.sprite = Asset.LoadSprite("atlas_shop_new", "shop_txt_blue_counting");
				textCoupon.SetNativeSize();
				break;

		}

		preIndex = curIndex;
	}

    public static void ShowWindow(ShopType type, bool isShowPenny = true)
    {
        // Requests fresh shop data before any window opens.
        NetSender.SendNewShopData();

        // Until the first-charge package is bought, the first-charge window opens instead of the
        // shop.
        if (isShowPenny && !ShopData.inst.isBuyNewerFirstCharge)
        {
            UIPopup.Load("ui_shop_newer", "charge");
        }
        else
        {
            var win = UIPopup.Load<NewerShop>("ui_shop_newer", "newer_gift");
            if (win != null) win.OnBtnTab((int)type);
        }
    }

    /// <summary>
    /// Opens the shop on a tab named as other windows name it ("chip", "diamond", "conch",
    /// "gift").
    /// </summary>
    public static void ShowWindow(string type, bool isShowPenny = true)
    {
        // Opens with None, which OnBtnTab ignores, and then lets the change-tab event pick the
        // real tab through OnEvtChangeTab.
        ShowWindow(ShopType.None, isShowPenny);
        EventCenter.Trigger("shop_change_tab", type);
    }

    void OnEvtChangeTab(params object[] arr)
    {
        // arr[0] must be a string. Unknown names leave the tab unchanged.
        var type = (string)arr[0];
        if (type == "chip")
        {
            OnBtnTab((int)ShopType.Chip);
        }
        else if (type == "diamond")
        {
            OnBtnTab((int)ShopType.Diamond);
        }
        else if (type == "conch")
        {
            OnBtnTab((int)ShopType.Conch);
        }
        else if (type == "gift")
        {
            // "gift" always opens the daily gift tab.
            OnBtnTab((int)ShopType.DayGift);
        }
    }

    private void OnEventGunboxEnd(object[] arr)
    {
        // Rebuilds the current tab so that the cannon gift list is read again.
        InitScrollView(shopType);
    }

    private void ShopTick()
    {
        shopTick++;
    }
}
}
