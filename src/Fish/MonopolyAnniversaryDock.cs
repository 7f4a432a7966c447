/*
 * Serves as the monopoly entry on the anniversary screen. On Start it listens for
 * evt_monopoly_info, publishes its drop effect through the static itemDrop hook and requests the
 * monopoly map. Each info message with a positive fishId registers a timed dice property event and
 * spawns a MonopolyItem on UI.view. The button opens the monopoly popup after a one-time BI
 * report.
 */
using UnityEngine;
using Fish;
using UnityEngine.UI;

namespace Fish
{
    public class MonopolyAnniversaryDock : MonoBehaviour
    {
        #region dock

        //骰子道具
        private const int DiceItemId = 3564;
        //掉落持续时间
        private const float MonopolyDurationTime = 30f;
        //打点事件
        private const int BiEventAnniversary = 120212;

        public GameObject DropEffect;
        public delegate void OnMonopolyItemDropAnniversary();
        /// <summary>
        /// The hook is static, so the most recently started dock owns it.
        /// </summary>
        public static OnMonopolyItemDropAnniversary itemDrop;
        private bool isActivityOver = false;

        private void Start()
        {
            OnEvtMonopolyInfo(null);
            EventCenter.Listen("evt_monopoly_info", OnEvtMonopolyInfo);

            // Replaces whatever hook another dock had set.
            itemDrop = SetOnPositionEffect;

            NetSender.SendFishMsg("game", "monopoly_map");
        }

        private void OnDestroy()
        {
            EventCenter.Ignore("evt_monopoly_info", OnEvtMonopolyInfo);
            // A hook left on a destroyed dock would restart its destroyed effect.
            if (itemDrop == SetOnPositionEffect)
            {
                // Delegate equality compares both target and method, so a hook set by a newer dock
                // stays in place.
                itemDrop = null;
            }
        }

        void OnEvtMonopolyInfo(object[] arr)
        {
            // A null or empty argument array is ignored.
            if(arr==null|| arr.Length==0)
            {
                return;
            }
            MsgMonopolyInfo msgMonopolyInfo = (MsgMonopolyInfo)arr[0];
            if (msgMonopolyInfo.fishId >0)
            {
                // Registers a 30-second property event for drop_count dice. The returned id is
                // passed to the spawned item.
                int id = HandlerPlayerProperty.inst.RegisterPropertyEvent(MonopolyDurationTime, msgMonopolyInfo.drop_count, DiceItemId);
                Asset.LoadPrefab<MonopolyItem>(UI.view, "ui_monopoly", "monopoly_item").Init(id, this.transform.parent, msgMonopolyInfo.drop_count, msgMonopolyInfo.fishId);
            }
        }

        //打开大富翁界面
        public void OnBtnMonopoly()
        {
            BI.Inst.ReportBiJustOnce(BiEventAnniversary);
            UIPopup.Load("ui_monopoly", "monopoly");
        }

        public void SetOnPositionEffect()
        {
            // Deactivating and then reactivating restarts the effect even while it is already
            // playing.
            DropEffect.SetActive(false);
            DropEffect.SetActive(true);
        }

        void Update()
        {
        }
        #endregion
    }
}
