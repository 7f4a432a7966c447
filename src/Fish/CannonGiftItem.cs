/*
 * Fills one cannon gift entry from a product record and opens the gift window with that record
 * when pressed. It then checks once a second until the end time passes, and at that point removes
 * the product and raises an end event carrying its id.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    public class CannonGiftItem : MonoBehaviour
    {
        public TextMeshProUGUI title;
        public TextMeshProUGUI time;
        public Image icon;
        public TextMeshProUGUI oldPrice;
        public Text price;

        private MsgCannonGiftList.Product data;

        public void SetData(MsgCannonGiftList.Product data)
        {
            this.data = data;
            title.text = data.title;
            // Remaining days round up: a 90000-second gap is 1.04 days and shows as 2.
            int days = Mathf.CeilToInt((data.endTime - Utils.GetTimeStamp()) / (3600 * 24f));
            time.text = string.Format(Config.Str("string_shengyutian"), days);
            icon.sprite = Asset.LoadSprite("atlas_shop", data.icon);
            oldPrice.text = string.Format(Config.Str("string_yuanjiayuan"), data.oldPrice);
            price.text = string.Format(Config.Str("string_Xdianquan"), data.newPrice);
            InvokeRepeating("CountDown", 1, 1);
        }

        public void OnBtn()
        {
            UIPopup.Load<CannonGiftWindow>("ui_shop_newer", "cannon_gift_window", true).SetData(data);
        }

        private void CountDown()
        {
            if (data.endTime <= Utils.GetTimeStamp())
            {
                // Stopping the repeat first keeps the removal and the event from firing again.
                CancelInvoke("CountDown");
                CannonGift.Remove(data.prodId);
                EventCenter.Trigger("evt_gunbox_end", data.prodId);
            }
        }
    }
}
