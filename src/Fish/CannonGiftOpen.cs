/*
 * Lets the player pick how many of one held item to open, between 1 and the held count, and sends
 * that choice to the server. SetData must run before Start, since Start copies the held count into
 * the selection. The object closes itself on cancel or when the buy-product event arrives, not on
 * confirm. Each button reports a BI event carrying the count as it was before that button changed
 * it.
 */
using TMPro;
using UnityEngine;

namespace Fish
{
    public class CannonGiftOpen : MonoBehaviour
    {
        public TextMeshProUGUI count;

        private int itemId;
        private int maxCount;
        private int curCount = 1;

        private void Start()
        {
            // The picker opens at the full held count, replacing the field's initial 1.
            curCount = maxCount;
            count.text = curCount.ToString();
            EventCenter.Listen("evt_gunbox_buy_product", OnEventOpenBox);
        }

        private void OnDestroy()
        {
            // Unsubscribing here keeps the event center from calling a destroyed object.
            EventCenter.Ignore("evt_gunbox_buy_product", OnEventOpenBox);
        }

        private void OnEventOpenBox(object[] arr)
        {
            Destroy(gameObject);
        }

        public void SetData(int itemId)
        {
            this.itemId = itemId;
            maxCount = HandlerPlayerProperty.inst.GetItemCount(itemId);
            BI.Inst.ReportBi(120421, "proj_gift_id", itemId, "proj_param01", maxCount);
        }

        public void OnBtnOK()
        {
            BI.Inst.ReportBi(120422, "proj_gift_id", itemId, "proj_param01", maxCount, "proj_param02", curCount);
            // The confirm button only sends the request; the window stays open until the
            // buy-product event destroys it.
            NetSender.SendFishMsg("gunbox", "open_box", "kind_id", itemId + 10000, "open_times", curCount);
        }

        public void OnBtnCancel()
        {
            BI.Inst.ReportBi(120423, "proj_gift_id", itemId, "proj_param01", maxCount, "proj_param02", curCount);
            Destroy(gameObject);
        }

        public void OnBtnSub()
        {
            BI.Inst.ReportBi(120425, "proj_gift_id", itemId, "proj_param01", maxCount, "proj_param02", curCount);
            curCount = Mathf.Max(1, curCount - 1);
            count.text = curCount.ToString();
        }

        public void OnBtnAdd()
        {
            BI.Inst.ReportBi(120424, "proj_gift_id", itemId, "proj_param01", maxCount, "proj_param02", curCount);
            curCount = Mathf.Min(maxCount, curCount + 1);
            count.text = curCount.ToString();
        }

        public void OnBtnSub10()
        {
            BI.Inst.ReportBi(120427, "proj_gift_id", itemId, "proj_param01", maxCount, "proj_param02", curCount);
            // Clamps at 1: from 5, minus 10 gives 1.
            curCount = Mathf.Max(1, curCount - 10);
            count.text = curCount.ToString();
        }

        public void OnBtnAdd10()
        {
            BI.Inst.ReportBi(120426, "proj_gift_id", itemId, "proj_param01", maxCount, "proj_param02", curCount);
            // Clamps at the held count: with 25 held and 20 picked, plus 10 gives 25.
            curCount = Mathf.Min(maxCount, curCount + 10);
            count.text = curCount.ToString();
        }
    }
}
