/*
 * Runs the hatching tab: a fixed set of pit rows on top and the player's egg list below. Placing
 * an egg takes two steps. A put click on a pit stores its index in Hatch.Instance, shows a mask
 * and loops a sound, then an egg click sends the start request. The start reply, a click on the
 * mask or disabling the tab ends the wait. Server events rebuild the lists, confirm pit unlocks
 * and open the lottery popup when a reward is collected, and a conch change may ask for the next
 * unlock.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    public class HatchTab : MonoBehaviour
    {
        public ScrollRect list_positions;
        public ScrollRect list_egg;
        public Transform content_positions;
        public Transform content_egg;
        public GameObject positionPrefab;
        public GameObject eggPrefab;
        public HatchPositionItem[] hatchPositionItems;
        public GameObject arrUp;
        public GameObject arrDown;
        public GameObject egg_mask;
        public GameObject emptyTip;//空，未添加过蛋


        private void OnEnable()
        {
            Hatch.Instance.tabType = Hatch.TabType.Hatch;
            InitEggList();
            EventCenter.Listen("hatch_on_click_egg", OnEvtClickEggItem);
            EventCenter.Listen("hatch_on_hatch_start", OnEvtHatchStart);
            EventCenter.Listen("hatch_on_del_hatch_pos", OnEvtDelPosition);
            EventCenter.Listen("hatch_on_click_put", OnEvtClickPut);
            EventCenter.Listen("evt_conch_success", OnEvtConchInfoChange);
            EventCenter.Listen("hatch_get_hatch_reward", OnEvtUpdateList);
            EventCenter.Listen("hatch_total_info", OnEvtTotalInfo);
            // This key, like the next one, ends in a space; Listen and Ignore use the same string,
            // so they pair up.
            EventCenter.Listen("hatch_unclock_position ", OnEvtUnclockPosition);
            EventCenter.Listen("hatch_update_egg_list ", OnEvtEggList);//蛋变少，数量变化
           
        }

        private void OnDisable()
        {
            // Ends any pending placement so the mask and the looping sound do not outlive the tab.
            egg_mask.SetActive(false);
            this.StopAllActions();
            Hatch.Instance.InitEggItem();
            EventCenter.Ignore("hatch_on_click_egg", OnEvtClickEggItem);
            EventCenter.Ignore("hatch_on_hatch_start", OnEvtHatchStart);
            EventCenter.Ignore("hatch_on_del_hatch_pos", OnEvtDelPosition);
            EventCenter.Ignore("hatch_on_click_put", OnEvtClickPut);
            EventCenter.Ignore("evt_conch_success", OnEvtConchInfoChange);
            EventCenter.Ignore("hatch_get_hatch_reward", OnEvtUpdateList);
            EventCenter.Ignore("hatch_total_info", OnEvtTotalInfo);
            EventCenter.Ignore("hatch_unclock_position ", OnEvtUnclockPosition);
            EventCenter.Ignore("hatch_update_egg_list ", OnEvtEggList);
        }

        void OnEvtEggList(params object[] arr)
        {
            InitEggList();
        }

        /// <summary>
        /// The hatching info came (after the rules): both lists show it.
        /// </summary>
        void OnEvtTotalInfo(params object[] arr)
        {
            InitEggList();
            InitPositionList();
        }

        void OnEvtUnclockPosition(params object[] arr)
        {
            MessageTip.Inst.Show("孵化位解锁成功", 2.0f);
            InitPositionList();
        }
        void OnEvtUpdateList(params object[] arr)
        {
            InitEggList();
            InitPositionList();

            // The payload is the multiplier, then the reward items, then the egg id.
            int mult = (int)arr[0];
            List<MsgGiftItem> itemList = (List<MsgGiftItem>)arr[1];
            // The egg's star is its id's thousands, and it picks the popup prefab: 4012 gives
            // hatch_open_lottery_effect_4.
            int star = (int)arr[2] / 1000;

            Audio.PlayEffect("activity_hatch_openegg");
            var ui = UIPopup.Load<HatchOpenEggLotteryEffect>("ui_hatch", $"hatch_open_lottery_effect_{star}");
            ui.SetData(itemList, star);

        }


        void OnEventScroll(Vector2 vector2)
        {
            // A normalized position of 0 is the bottom of a ScrollRect. Within the last tenth only
            // the up arrow shows; elsewhere only the down arrow shows.
            if (list_positions.verticalNormalizedPosition <= 0.1f)
            {
                arrDown.SetActive(false);
                arrUp.SetActive(true);
            }
            else
            {
                arrUp.SetActive(false);
                arrDown.SetActive(true);
            }
            
        }


        public void OnClickArrow(string direction)
        {
            if(direction.Equals("down"))//点击下箭头
            {
                // Tweens to the bottom over 0.5 s; any other direction string tweens to the top.
                list_positions.DOVerticalNormalizedPos(0, 0.5f);
            }
            else
            {
                list_positions.DOVerticalNormalizedPos(1, 0.5f);
            }
        }

        void OnEvtClickPut(params object[] arr)
        {
            int index = (int)arr[0];
            egg_mask.SetActive(true);
            // The placement sound loops every 0.5 s until StopAllActions runs in OnEvtHatchStart,
            // OnClickEggMask or OnDisable.
            this.RunAction(GAction.RepeatForever( GAction.Sequence(GAction.CallFunc(() =>
            {
                Audio.PlayEffect("activity_hatch_place");
            }),GAction.DelayTime(0.5f))));
            Hatch.Instance.isWaitPutEgg = true;
            Hatch.Instance.curPitPosition = index;
        }

        void OnEvtClickEggItem(params object[] arr)
        {
            BagItemInfo itemInfo = (BagItemInfo)arr[0];
            // Egg clicks only send a request while a pit is waiting. The id is sent with the same
            // 10000 offset the merge slots use.
            if (Hatch.Instance.isWaitPutEgg)
            {
                NetSender.GetStartHatch(Hatch.Instance.curPitPosition, itemInfo.itemId + 10000);
            }
        }

        void OnEvtHatchStart(params object[] arr)
        {
            egg_mask.SetActive(false);
            this.StopAllActions();
            Hatch.Instance.isWaitPutEgg = false;
            // Zero marks that no pit is chosen, the same value OnClickEggMask leaves.
            Hatch.Instance.curPitPosition = 0;
            InitEggList();
            InitPositionList();
        }

        void OnEvtDelPosition(params object[] arr)
        {
            InitPositionList();
        }

        void OnEvtConchInfoChange(params object[] arr)
        {
            //判断是否达到下一个解锁条件
            int index = Hatch.Instance.hatchPits.Count <= 3 ? Hatch.Instance.hatchPits.Count - 2 : Hatch.Instance.hatchPits.Count - 3;
            // The unlock config is picked from the pit count: 2 pits give index 0, 3 or 4 give 1,
            // and 5 give 2. The request goes out only when the player's conch reaches that entry's
            // count.
            int needConch = Hatch.Instance.unclockHatchPosConfigs[index].conch_count;
            if(HandlerPlayerProperty.inst.conch >= needConch)
            {
                NetSender.GetHatchUnclockPosition();
            }

        }

        public void OnClickEggMask()
        {
            egg_mask.SetActive(false);
            this.StopAllActions();
            Hatch.Instance.isWaitPutEgg = false;
            Hatch.Instance.curPitPosition = 0;

            EventCenter.Trigger("hatch_on_click_hatchtab_mask");
        }

        void Start()
        {
            // Start runs after the first OnEnable, so the pits are filled once here while the egg
            // list was already built in OnEnable.
            InitPositionList();
            list_egg.gameObject.SetActive(true);
            list_positions.onValueChanged.AddListener(OnEventScroll);
            //默认向下
            arrDown.SetActive(true);
            arrUp.SetActive(false);

        }

        //初始化孵化位
        void InitPositionList()
        {
            // Pit i is drawn by hatchPositionItems[i], so that array must be at least as long as
            // hatchPits; null rows are skipped.
            for (int i = 0; i < Hatch.Instance.hatchPits.Count; i++)
            {
                HatchPit hatchPit = Hatch.Instance.hatchPits[i];
                HatchPositionItem item = hatchPositionItems[i];
                if (item != null)
                {
                    item.SetData(hatchPit);
                }
            }
        }

        //刷新list
        void InitEggList()
        {
            //蛋
            for (int i = content_egg.childCount - 1; i >= 0; i--)
            {
                // The rebuild works as on the merge tab: later children are destroyed, the
                // template eggPrefab is hidden and reused for the first egg, and clones of it take
                // the rest.
                if (i > 0)
                {
                    Destroy(content_egg.GetChild(i).gameObject);
                }
                else
                {
                    eggPrefab.SetActive(false);
                }
            }

            for (int i = 0; i < Hatch.Instance.eggLists.Count; i++)
            {
                int eggId = Hatch.Instance.eggLists[i];
                if (i == 0)
                {
                    HatchEggItem eggItem = eggPrefab.GetComponent<HatchEggItem>();
                    if (eggItem != null)
                    {
                        eggItem.SetEggData(eggId);
                    }
                    eggPrefab.SetActive(true);
                }
                else
                {
                    GameObject itemObj = GameObject.Instantiate(eggPrefab, content_egg);
                    if (itemObj != null)
                    {
                        HatchEggItem item = itemObj.GetComponent<HatchEggItem>();
                        item.SetEggData(eggId);
                    }
                }
            }

        }


    }
}
