/*
 * Shows one hatch slot from a HatchPit and forwards its clicks. SetData must run first: it keeps
 * the pit, toggles the locked, empty, egg and ripe views, and loads the egg's icon from the item
 * config. OnBtnPut raises hatch_on_click_put with the position for an unlocked empty slot.
 * OnBtnOpen sends hatch_open_egg only once the egg is ripe.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    /// <summary>
    /// A hatch slot: locked, empty (its button picks it for the next egg), or hatching (ripe, its
    /// button opens the egg).
    /// </summary>
    public class HatchPositionItem : MonoBehaviour
    {
        public GameObject locked;
        public GameObject empty;
        public Image egg;
        public GameObject ripe;
        private HatchPit pit;

        public void SetData(HatchPit pit)
        {
            this.pit = pit;
            locked.SetActive(pit.locked);
            empty.SetActive(!pit.locked && pit.eggId == 0);
            egg.gameObject.SetActive(pit.eggId != 0);
            if (pit.eggId != 0)
            {
                egg.sprite = Asset.LoadSprite("atlas_icon", Config.GetItem(Config.GetConfigEggId(pit.eggId)).bigIcon);
            }
            // The ripe view is set only here, so it changes only when SetData runs again, while
            // OnBtnOpen checks ripeness at click time.
            ripe.SetActive(IsRipe());
        }

        private bool IsRipe()
        {
            // matureEndTime is in seconds and is scaled to compare with server time; for example,
            // 100 is ripe from 100000 on.
            return pit.eggId != 0 && Utils.GetServerNowTime() >= pit.matureEndTime * 1000;
        }

        public void OnBtnPut()
        {
            if (!pit.locked && pit.eggId == 0)
            {
                EventCenter.Trigger("hatch_on_click_put", pit.position);
            }
        }

        public void OnBtnOpen()
        {
            if (IsRipe())
            {
                NetSender.SendFishMsg("game", "hatch_open_egg", "position", pit.position);
            }
        }
    }
}
