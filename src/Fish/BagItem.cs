using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    /// <summary>
    /// A cell of the bag window: the item's icon and count. A click selects the item.
    /// </summary>
    public class BagItem : MonoBehaviour
    {
        public Image icon;
        public Text count;
        private int itemId;

        public void SetItemData(BagItemInfo info)
        {
            itemId = info.itemId;
            icon.sprite = Asset.LoadSprite("atlas_icon", info.icon);
            count.text = info.count.ToString();
        }

        public void OnClick()
        {
            EventCenter.Trigger("click_bag_item", itemId);
        }
    }
}
