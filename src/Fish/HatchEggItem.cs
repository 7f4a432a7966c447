using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    /// <summary>
    /// An egg kind in the hatch lists: its icon and the count held. Clicking it picks the egg;
    /// dragging it onto a merge slot puts it there.
    /// </summary>
    public class HatchEggItem : MonoBehaviour
    {
        public Image egg;
        public Text count;
        private int itemId;

        public void SetEggData(int itemId)
        {
            this.itemId = itemId;
            egg.sprite = Asset.LoadSprite("atlas_icon", Config.GetItem(itemId).bigIcon);
            count.text = HandlerPlayerProperty.inst.GetItemCount(itemId).ToString();
        }

        /// <summary>
        /// An egg the bag holds none of is listed but can't be picked.
        /// </summary>
        public void OnClick()
        {
            if (Bag.inst.GetItemInfoById(itemId) != null)
            {
                EventCenter.Trigger("hatch_on_click_egg", Bag.inst.GetItemInfoById(itemId));
            }
        }

        public void OnBeginDrag()
        {
            EventCenter.Trigger("hatch_on_drag_begin");
            Hatch.Instance.eggItemView = this;
        }

        /// <summary>
        /// onSlot: the egg was let go over a merge slot.
        /// </summary>
        public void OnEndDrag(bool onSlot)
        {
            Hatch.Instance.eggItemView = null;
            EventCenter.Trigger("hatch_on_drag_end");
            if (onSlot && Bag.inst.GetItemInfoById(itemId) != null)
            {
                EventCenter.Trigger("hatch_click_to_put_egg", Bag.inst.GetItemInfoById(itemId));
            }
        }
    }
}
