/*
 * Drives the merge tab: two HatchSynthesBigEgg slots take eggs picked from the list, a button
 * sends the pair to the server, and the reply plays an effect and opens a result popup. Events tie
 * the parts together: egg clicks fill the left slot, then the right, and each put or removal
 * recomputes the button state and diamond cost from Hatch.Instance.synthesizeData. OnBtnSynthes
 * sends the pair and sets isSynthes, and hatch_synthesize_success clears it, charges the cost,
 * resets the slots and rebuilds the egg list.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    public class HatchSynthesize : MonoBehaviour
    {
        public ScrollRect list_egg;
        public Transform content_egg;
        public GameObject eggPrefab;
        public GameObject btnStop;
        public Text needDiamond;
        private int costDiamond;

        //合成材料蛋
        public HatchSynthesBigEgg left;
        public HatchSynthesBigEgg right;

        public Transform btnSynthes;
        public GameObject synthesizeEffect;
        public GameObject normalSynthesEffect;
        public GameObject emptyTip;//"暂无蛋可兑换"字样
        public GameObject consume;//钻石消耗

        public bool isSynthes = false;

        private void OnEnable()
        {
            //动态更新
            Hatch.Instance.tabType = Hatch.TabType.Synthesize;
            // Each time the tab opens it starts grey with empty slots and cleared merge data.
            // Stale selections from an earlier visit, and a merge left unanswered, are dropped.
            Utils.SetGray(btnSynthes.GetComponent<Graphic>(), true);
            Hatch.Instance.synthesizeData.ClearData();
            isSynthes = false;
            left.InitEgg();
            right.InitEgg();
            InitEggList();
            btnSynthes.gameObject.SetActive(true);
            EventCenter.Listen("hatch_on_click_egg", OnEvtClickEggItem);
            EventCenter.Listen("hatch_click_to_put_egg", OnEvtClickEggItem);
            EventCenter.Listen("hatch_synthesize_put_egg", OnEvtSynthesizePutEgg);
            EventCenter.Listen("hatch_del_synthesize_put_egg", OnEvtSynthesizePutEgg);
            EventCenter.Listen("hatch_synthesize_success", OnEvtSynthesizeSuccess);
        }

        private void OnDisable()
        {
            synthesizeEffect.SetActive(false);
            consume.SetActive(false);
            this.CancelInvoke();
            EventCenter.Ignore("hatch_on_click_egg", OnEvtClickEggItem);
            EventCenter.Ignore("hatch_click_to_put_egg", OnEvtClickEggItem);
            EventCenter.Ignore("hatch_synthesize_put_egg", OnEvtSynthesizePutEgg);
            EventCenter.Ignore("hatch_del_synthesize_put_egg", OnEvtSynthesizePutEgg);
            EventCenter.Ignore("hatch_synthesize_success", OnEvtSynthesizeSuccess);
        }

        void OnEvtClickEggItem(params object[] arr)
        {
            // The left slot is filled first, then the right; with both filled the click is
            // ignored.
            BagItemInfo itemInfo = (BagItemInfo)arr[0];
            
            if (left.isEmpty)
            {
                left.SetEggData(itemInfo);
                return;
            }

            if (right.isEmpty)
            {
                right.SetEggData(itemInfo);
                return;
            }

        }


        void OnEvtSynthesizePutEgg(params object[] arr)
        {
            // Both the put and the removal events land here, so the button turns normal and shows
            // the cost only while exactly two eggs are registered. The cost comes from the mature
            // info for synthesizeData.star.
            if (Hatch.Instance.synthesizeData.itemList.Count == 2)
            {
                Utils.SetNormal(btnSynthes.GetComponent<Graphic>(), true);
                consume.SetActive(true);
                costDiamond =Hatch.Instance.GetMatureInfo(Hatch.Instance.synthesizeData.star).synthesize_cost;
                needDiamond.text = costDiamond.ToString();
            }
            else
            {
                // With fewer than two eggs, costDiamond keeps its last value, but OnBtnSynthes
                // returns before it reads it.
                Utils.SetGray(btnSynthes.GetComponent<Graphic>(), true);
                consume.SetActive(false);
            }
            
        }

        void OnEvtSynthesizeSuccess(params object[] arr)
        {
            // The payload is the success flag followed by the result egg id.
            bool isSuccess = (bool)arr[0];
            int resultEggId = (int)arr[1];
            Utils.SetGray(btnSynthes.GetComponent<Graphic>(), true);
            consume.SetActive(false);
            isSynthes = false;
            // Diamonds are taken off locally, using the cost computed when the second egg was
            // placed.
            HandlerPlayerProperty.inst.SubtractDiamond(costDiamond);
            // Shows the effect and plays the success or fail sound, waits 1 s, empties both slots,
            // hides the effect, then opens the result popup and rebuilds the egg list.
            normalSynthesEffect.RunAction(GAction.Sequence(GAction.Show(),GAction.CallFunc(() => 
            {
                if (isSuccess)
                    Audio.PlayEffect("activity_hatch_synth_success");
                else
                    Audio.PlayEffect("activity_hatch_synth_fail");
            }), GAction.DelayTime(1), GAction.CallFunc(() => 
            {
                ClearEggs();
            }), GAction.Hide(), GAction.CallFunc(() =>
            {
                SynthesizeReward(isSuccess, resultEggId);
                InitEggList();
            })
           ));
            Hatch.Instance.synthesizeData.ClearData();
        }
        void ClearEggs()
        {
            left.InitEgg();
            right.InitEgg();
            synthesizeEffect.SetActive(false);
        }
        //合成奖励
        void SynthesizeReward(bool isSuccess, int eggId)
        {
            normalSynthesEffect.SetActive(false);
            var ui = UIPopup.Load<HatchSynthesizeResult>("ui_hatch", "hatch_synthes");
            if (ui != null)
            {
                ui.SetData(isSuccess, eggId);
            }
        }
        //列表
        void InitEggList()
        {
            //蛋
            for (int i = content_egg.childCount - 1; i >= 0; i--)
            {
                // Every child after the first is destroyed. The template eggPrefab is kept, hidden
                // and reset to a normal look with its button enabled, so it can be reused for the
                // first egg.
                if (i > 0)
                {
                    Destroy(content_egg.GetChild(i).gameObject);
                }
                else
                {
                    
                    eggPrefab.SetActive(false);

                    Button btn = eggPrefab.GetComponent<HatchEggItem>().egg.GetComponent<Button>();
                    Utils.SetNormal(eggPrefab.GetComponent<HatchEggItem>().egg);
                    btn.enabled = true;
                }
            }

            // The first egg goes into the template itself. Later eggs are clones of the template,
            // made after it has been filled and shown, then given their own data. An empty
            // eggLists leaves the template hidden.
            for (int i = 0; i < Hatch.Instance.eggLists.Count; i++)
            {
                var eggId = Hatch.Instance.eggLists[i];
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

        /// <summary>
        /// Checks run in order: two eggs placed, enough diamonds, no request already pending.
        /// isSynthes blocks repeat sends until the merge's answer (success or not) clears it.
        /// </summary>
        public void OnBtnSynthes()
        {
            // costDiamond only has a value for this pair once two eggs are placed, so this check
            // must come before the diamond check.
            if(Hatch.Instance.synthesizeData.itemList.Count < 2)
            {
                return;
            }
            if(HandlerPlayerProperty.inst.diamond < costDiamond)
            {
                MessageBox.Inst.Show("钻石不足");
                return;
            }
            if(isSynthes)
            {
                return;
            }
            synthesizeEffect.SetActive(false);
            // Sends the two keys registered by the slots, in the order they were added.
            NetSender.GetHatchEggSynthesize(Hatch.Instance.synthesizeData.itemList[0], Hatch.Instance.synthesizeData.itemList[1]);
            isSynthes = true;

        }

    }
}
