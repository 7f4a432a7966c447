/*
 * Runs a purchase window for one cannon gift product, which another caller hands over through
 * SetData. SetData fills the item icons, the description and the odds preview. Start loads the
 * first wing and the cannon a moment later, then rotates the wings every three seconds. The step
 * buttons and the slider share buyCount and keep the price label equal to buyCount times the unit
 * price. Buying asks for confirmation and then sends a network message. The window closes itself
 * when the purchase-success event arrives, or when the end event names this product. Almost every
 * handler also reports a BI event with the product id.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

namespace Fish
{
public class CannonGiftWindow : MonoBehaviour
{
    public EquipmentCombine eqpt;
    public TextMeshProUGUI wingName;

    public Image[] icons;
    public Text[] counts;

    public TextMeshProUGUI desc;
    public RectTransform descContent;

    public TextMeshProUGUI count;
    public UISlider slider;

    public Text price;

    public GameObject preview;
    public TextMeshProUGUI previewTitle;
    public TextMeshProUGUI previewRewards;
    public TextMeshProUGUI previewOdds;
    public TextMeshProUGUI previewnote;

    /// <summary>
    /// Product being shown. Nearly every handler reads it, so SetData must run before the delayed
    /// InitEquipment and before any button is used.
    /// </summary>
    private MsgCannonGiftList.Product data;
    /// <summary>
    /// Position in data.wings of the wing on display; the previous and next handlers wrap it
    /// around.
    /// </summary>
    private int wingIndex;
    /// <summary>
    /// Quantity to buy. The step buttons clamp it to the range 1 to data.buyMax, and the price
    /// label always shows buyCount * data.newPrice.
    /// </summary>
    private int buyCount = 1;
    /// <summary>
    /// Tick from Start, used to report how long the window stayed open on close or after a
    /// purchase.
    /// </summary>
    private long tickOpenWindow;
    private long tickOpenPreview;

    void Start()
    {
        slider.onValueChanged.AddListener(OnSliderMove);
        slider.OnPointerUpCallback += OnSliderUp;

        // InitEquipment reads data.wings, so it waits briefly after Start, by which time SetData
        // is expected to have filled data.
        Invoke("InitEquipment", 0.01f);
        // Auto-rotates the wing, first after 3 s and then every 3 s. Because it goes through
        // OnBtnNextWing, each automatic step also reports BI 120404.
        InvokeRepeating("OnBtnNextWing", 3, 3);

        tickOpenWindow = Utils.Tick;
        EventCenter.Listen("evt_gunbox_buy_product", OnEventBuyProductSuccess);
        EventCenter.Listen("evt_gunbox_end", OnEventGunboxEnd);
    }

    void OnDestroy()
    {
        EventCenter.Ignore("evt_gunbox_buy_product", OnEventBuyProductSuccess);
        EventCenter.Ignore("evt_gunbox_end", OnEventGunboxEnd);
    }

    void SetItem(int index)
    {
        var item = data.items[index];
        var icon = icons[index];
        icon.sprite = Asset.LoadSprite("atlas_icon", Config.GetItemIcon(item.itemId));
        counts[index].text = "x" + item.itemCount;

        // Shows the unit price at this point; the quantity handlers later replace it with the
        // total.
        price.text = data.newPrice.ToString();

        var btn = icon.GetComponent<Button>();
        var tips = icon.GetComponent<ActivityTipsPointer>();

        // For these two item ids the icon acts as a clickable button with tips off. Every other
        // item gets hover tips filled from its item config name and description.
        if (item.itemId == 3451 || item.itemId == 3452)
        {
            btn.enabled = true;
            tips.enabled = false;
        }
        else
        {
            btn.enabled = false;
            tips.enabled = true;

            var cfg = Config.GetItem(item.itemId);
            tips.title = Config.Str(cfg.itemName);
            tips.desc = Config.Str(cfg.itemDesc);
        }
    }

    public void SetData(MsgCannonGiftList.Product data)
    {
        BI.Inst.ReportBi(120401, "proj_gift_id", data.prodId);

        this.data = data;

        // 设置数据
        for (var i = 0; i < data.items.Count && i < icons.Length; i++)
        {
            SetItem(i);
        }

        desc.text = data.tips;
        descContent.offsetMin = Vector2.zero;
        // Sizes the scroll content to the text's preferred height, so the scroll range matches the
        // description; the next line scrolls back to the top.
        descContent.offsetMax = new Vector2(0, desc.preferredHeight);
        descContent.anchoredPosition = Vector2.zero;

        previewTitle.text = data.title + Config.Str("string_jiangligailan");

        var rewards = "";
        var odds = "";
        // Example: "A:5%|B:95%|note" gives rewards "A\nB", odds "5%\n95%" and a preview note of
        // "note".
        var lines = data.preview.Split(new char[] {'|'});
        // Stops before the last entry, which is the note. Every earlier entry needs a ':' or
        // parts[1] is out of range.
        for (var i = 0; i < lines.Length - 1; i++)
        {
            var parts = lines[i].Split(new char[] {':'});

            if (rewards.Length > 0) rewards += "\n";
            rewards += parts[0];

            if (odds.Length > 0) odds += "\n";
            odds += parts[1];
        }
        previewRewards.text = rewards;
        previewOdds.text = odds;
        previewnote.text = lines[lines.Length - 1];
    }

    public void OnBtnClose()
    {
        BI.Inst.ReportBi(120402, "proj_gift_id", data.prodId, "proj_param01", Utils.Tick - tickOpenWindow);
        Destroy(gameObject);
    }

    public void OnClickWing()
    {
        BI.Inst.ReportBi(120405, "proj_gift_id", data.prodId);
    }

    public void OnBtnPrevWing()
    {
        BI.Inst.ReportBi(120404, "proj_gift_id", data.prodId);

        // Adding Count before subtracting keeps the value non-negative. With 3 wings and index 0
        // the result is (0+3-1)%3 = 2.
        int index = (wingIndex + data.wings.Count - 1) % data.wings.Count;
        // With a single wing the index cannot change, so nothing is reloaded.
        if (wingIndex != index)
        {
            wingIndex = index;
            LoadWing();
        }
    }

    public void OnBtnNextWing()
    {
        BI.Inst.ReportBi(120404, "proj_gift_id", data.prodId);

        int index = (wingIndex + 1) % data.wings.Count;
        if (wingIndex != index)
        {
            wingIndex = index;
            LoadWing();
        }
    }

    public void OnClickGiftBox()
    {
        BI.Inst.ReportBi(120406, "proj_gift_id", data.prodId);

        preview.SetActive(true);
        tickOpenPreview = Utils.Tick;
    }

    public void OnClickPreview()
    {
        // Reports how long the preview stayed open, measured from OnClickGiftBox.
        BI.Inst.ReportBi(120407, "proj_gift_id", data.prodId, "proj_param01", Utils.Tick - tickOpenPreview);

        preview.SetActive(false);
    }

    public void OnBtnSub()
    {
        BI.Inst.ReportBi(120410, "proj_gift_id", data.prodId, "proj_param01", buyCount);

        buyCount = Mathf.Max(1, buyCount - 1);
        // Keeps the slider proportional to the count, e.g. 5 of buyMax 20 gives 0.25.
        slider.value = (float)buyCount / data.buyMax;
        price.text = (buyCount * data.newPrice).ToString();
    }

    public void OnBtnAdd()
    {
        BI.Inst.ReportBi(120409, "proj_gift_id", data.prodId, "proj_param01", buyCount);

        // Example: buyMax 15 and buyCount 10 give 11 here; OnBtnAdd10 would clamp 20 down to 15.
        buyCount = Mathf.Min(data.buyMax, buyCount + 1);
        slider.value = (float)buyCount / data.buyMax;
        price.text = (buyCount * data.newPrice).ToString();
    }

    public void OnBtnSub10()
    {
        BI.Inst.ReportBi(120410, "proj_gift_id", data.prodId, "proj_param01", buyCount);

        buyCount = Mathf.Max(1, buyCount - 10);
        slider.value = (float)buyCount / data.buyMax;
        price.text = (buyCount * data.newPrice).ToString();
    }

    public void OnBtnAdd10()
    {
        BI.Inst.ReportBi(120409, "proj_gift_id", data.prodId, "proj_param01", buyCount);

        buyCount = Mathf.Min(data.buyMax, buyCount + 10);
        slider.value = (float)buyCount / data.buyMax;
        price.text = (buyCount * data.newPrice).ToString();
    }

    public void OnBtnMax()
    {
        BI.Inst.ReportBi(120411, "proj_gift_id", data.prodId, "proj_param01", buyCount);

        buyCount = data.buyMax;
        slider.value = 1;
        price.text = (buyCount * data.newPrice).ToString();
    }

    public void OnBtnBuy()
    {
        BI.Inst.ReportBi(120412, "proj_gift_id", data.prodId, "proj_param01", buyCount);

        var money = buyCount * data.newPrice;
        // Compares the total cost with the player's conch balance.
        if (HandlerPlayerProperty.inst.conch < money)
        {
            // When the balance is short, confirming the dialog runs ShowShop, which closes this
            // window and opens the conch tab.
            MessageBox.Inst.Show(ShowShop, null, Config.Str("string_dianquanbuzu3"));
        }
        else
        {
            // Confirming runs BuyProduct. The window stays open until the success event arrives.
            MessageBox.Inst.Show(BuyProduct, null, string.Format(Config.Str("string_xiaohaodianquanduihuan"), money, "", data.title));
        }
    }

    void ShowShop()
    {
        Destroy(gameObject);
        EventCenter.Trigger("shop_change_tab", "conch");
    }

    void BuyProduct()
    {
        NetSender.SendFishMsg("gunbox", "buy_product", "product_id", data.prodId, "buy_count", buyCount);
    }

    void InitEquipment()
    {
        var id = data.wings[wingIndex];
        wingName.text = Config.Str(Config.GetConfigWing(id).name);
        // Loads both the wing and the cannon; later wing changes go through LoadWing, which leaves
        // the cannon alone.
        eqpt.LoadWing(id + 10000, 1, false);
        eqpt.LoadCannon(data.cannonId, 1);
    }

    void LoadWing()
    {
        var id = data.wings[wingIndex];
        wingName.text = Config.Str(Config.GetConfigWing(id).name);
        eqpt.LoadWing(id + 10000, 1, false);
    }

    void OnSliderMove(float v)
    {
        // Example: buyMax 20 and slider 0.52 give round(10.4) = 10. A slider at 0 still gives 1.
        buyCount = Mathf.Max(1, Mathf.RoundToInt(data.buyMax * slider.value));
        count.text = buyCount.ToString();
        price.text = (buyCount * data.newPrice).ToString();
    }

    void OnSliderUp()
    {
        BI.Inst.ReportBi(120408, "proj_gift_id", data.prodId);
    }

    private void OnEventBuyProductSuccess(object[] arr)
    {
        BI.Inst.ReportBi(120403, "proj_gift_id", data.prodId, "proj_param01", Utils.Tick - tickOpenWindow);

        Destroy(gameObject);
    }

    private void OnEventGunboxEnd(object[] arr)
    {
        // arr[0] must be a product id string; the window closes only when it matches the product
        // shown.
        var id = (string)arr[0];
        if (data.prodId == id)
        {
            Destroy(gameObject);
        }
    }
}
}
