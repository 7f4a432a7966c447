using UnityEngine.UI;

namespace Fish
{
    /// <summary>
    /// The sell dialog of the bag: sells one of the item for its value.
    /// </summary>
    public class BagSellItem : WindowBase
    {
        public Text _itemName;
        public Text _value;

        private int itemId;

        public void SetData(int itemId)
        {
            this.itemId = itemId;
            Config.Item item = Config.GetItem(itemId);
            _itemName.text = Config.Str(item.itemName);
            _value.text = item.value.ToString();
        }

        public void OnBtnOK()
        {
            NetSender.SendFishMsg("item", "sell", "itemId", itemId + 10000, "count", 1);
            CloseWindow();
        }

        public void OnBtnCancel()
        {
            CloseWindow();
        }
    }
}
