/*
 * Keeps a purchase count between 1 and the room left under the item's maximum, shows that count
 * and its diamond cost, and sends the buy request when confirmed. SetData must run first: it reads
 * the price and limit from the item table and the held count, and resets the count to 1. Each
 * press handler starts Unity's InvokeRepeating of a step method by name, and the matching up or
 * cancel handler stops it.
 */
using TMPro;

namespace Fish
{
    /// <summary>
    /// The buy dialog of the bag: how many of an item to buy with diamonds, up to its maximum
    /// count less what is held. Holding + or − repeats the step.
    /// </summary>
    public class BagBuyItem : WindowBase
    {
        private const float HoldDelay = 0.5f;
        private const float HoldRepeat = 0.1f;

        public TextMeshProUGUI _diamondNum;
        public TextMeshProUGUI _buyNum;

        private int itemId;
        private int price;
        private int maxNum;
        private int buyNum;

        public void SetData(int itemId)
        {
            this.itemId = itemId;
            Config.Item item = Config.GetItem(itemId);
            price = item.price;
            // Example: maxNumber 99 with 90 held leaves room for 9, so OnBtnAdd stops at 9.
            maxNum = item.maxNumber - HandlerPlayerProperty.inst.GetItemCount(itemId);
            buyNum = 1;
            Refresh();
        }

        private void Refresh()
        {
            _buyNum.text = buyNum.ToString();
            _diamondNum.text = (buyNum * price).ToString();
        }

        public void OnBtnAdd()
        {
            if (buyNum < maxNum)
            {
                buyNum++;
                Refresh();
            }
        }

        public void OnBtnSub()
        {
            if (buyNum > 1)
            {
                buyNum--;
                Refresh();
            }
        }

        public void OnBtnPress()
        {
            // A 1 s hold fires OnBtnAdd at 0.5, 0.6 and so on up to 1.0 s, six times, each still
            // capped by maxNum.
            InvokeRepeating("OnBtnAdd", HoldDelay, HoldRepeat);
        }

        public void OnBtnPressUp()
        {
            CancelInvoke("OnBtnAdd");
        }

        public void OnBtnPressCancel()
        {
            CancelInvoke("OnBtnAdd");
        }

        public void OnBtnSubPress()
        {
            InvokeRepeating("OnBtnSub", HoldDelay, HoldRepeat);
        }

        public void OnBtnSubPressUp()
        {
            CancelInvoke("OnBtnSub");
        }

        public void OnBtnSubPressCancel()
        {
            CancelInvoke("OnBtnSub");
        }

        /// <summary>
        /// The server answers with the buy result (bag_item_buy).
        /// </summary>
        public void OnBtnOK()
        {
            NetSender.SendFishMsg("item", "buy", "itemId", itemId + 10000, "count", buyNum);
            CloseWindow();
        }

        public void OnBtnCancel()
        {
            CloseWindow();
        }
    }
}
