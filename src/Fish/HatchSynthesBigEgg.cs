/*
 * A merge slot that holds one egg chosen from the bag. SetEggData fills the slot, registers the
 * egg in Hatch.Instance.synthesizeData and triggers hatch_synthesize_put_egg. OnBtnEgg undoes that
 * and triggers hatch_del_synthesize_put_egg. While a drag is under way, an empty slot shows a tip.
 */
using UnityEngine;

using UnityEngine.UI;

namespace Fish
{
    public class HatchSynthesBigEgg : MonoBehaviour
    {
        public Image eggImg;
        public GameObject[] stars;
        public bool isEmpty = true;
        public GameObject empty_node;
        public BagItemInfo _itemInfo;
        public GameObject dargTipEffect;


        void Awake()
        {
            // The slot starts empty with every star shown, which is the state SetEggData relies on
            // because it only hides stars.
            InitEgg();
        }

        private void OnEnable()
        {
            EventCenter.Listen("hatch_on_drag_begin", OnEvtDragBegin);
            EventCenter.Listen("hatch_on_drag_end", OnEvtDragEnd);
        }

        private void OnDisable()
        {
            EventCenter.Ignore("hatch_on_drag_begin", OnEvtDragBegin);
            EventCenter.Ignore("hatch_on_drag_end", OnEvtDragEnd);
        }
        void  OnEvtDragBegin(params object[] arr)
        {
            if (isEmpty && !Hatch.Instance.eggItemView)
            {
                dargTipEffect.SetActive(true);
            }
        }
        void OnEvtDragEnd(params object[] arr)
        {
            dargTipEffect.SetActive(false);
        }

        public void SetEggData(BagItemInfo itemInfo)
        {
            eggImg.sprite = Asset.LoadSprite("atlas_icon", Config.GetItem(itemInfo.itemId).bigIcon);
            empty_node.SetActive(true);
            isEmpty = false;
            _itemInfo = itemInfo;
            // The number of stars kept is the egg's position in eggLists plus one: an id at index
            // 2 gives 3, so stars[3] and up are hidden. An id not in the list gives 0 and hides
            // every star.
            int starIndex = Hatch.Instance.eggLists.IndexOf(itemInfo.itemId) + 1;
            for (int i = stars.Length - 1; i >= starIndex; i--)
            {
                stars[i].SetActive(false); 
            }
            Hatch.Instance.AddEggEffect(eggImg.transform, Config.GetEggInnerId(itemInfo.itemId));
            // The key is itemId + 10000, and OnBtnEgg must delete with the same offset.
            Hatch.Instance.synthesizeData.AddItem(itemInfo.itemId + 10000, starIndex);
            EventCenter.Trigger("hatch_synthesize_put_egg", _itemInfo);
        }

        public void InitEgg()
        {
            empty_node.SetActive(false);
            isEmpty = true;
            _itemInfo = null;
            foreach(var star in stars)
            {
                star.SetActive(true);
            }
        }


        //取回蛋
        public void OnBtnEgg()
        {
            if (!isEmpty)
            {
                Hatch.Instance.synthesizeData.DelItem(_itemInfo.itemId + 10000);
                // The slot is marked empty before the event so that listeners counting
                // synthesizeData see it gone. _itemInfo is still set for the event's payload, and
                // InitEgg clears it afterwards.
                isEmpty = true;
                EventCenter.Trigger("hatch_del_synthesize_put_egg", _itemInfo);
                InitEgg();
            }
        }

        
    }
}
