using UnityEngine;

namespace Fish
{
    /// <summary>
    /// The daily reward's treasure panel (monopoly_treasure, under the Monopoly window): it claims
    /// the reward, and the claim reply shows the rewards and marks the reward taken.
    /// </summary>
    public class MonopolyTreasure : MonoBehaviour
    {
        void OnEnable()
        {
            EventCenter.Listen("MsgMonopolyGetDailyReward", OnEventGetDailyReward);
        }

        void OnDisable()
        {
            EventCenter.Ignore("MsgMonopolyGetDailyReward", OnEventGetDailyReward);
        }

        //领取日常奖励
        public void OnBtnGet()
        {
            NetSender.SendFishMsg("game", "monopoly_get_daily_reward");
        }

        void OnEventGetDailyReward(params object[] arr)
        {
            MsgMonopolyGetDailyReward msg = (MsgMonopolyGetDailyReward)arr[0];
            if (msg.code != 0)
            {
                return;
            }
            MonopolyData.alreadyGet = true;
            // Each item's balance change is already held by the reply; the popup releases it.
            GameReward.Inst.ShowReward(msg.items.ConvertAll(i => new MsgGiftItem(i.itemId, i.itemCount) { _evtId = i.evtId }));
        }

        public void OnBtnClose()
        {
            Destroy(gameObject);
        }
    }
}
