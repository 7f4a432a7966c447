using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using Fish;

public class GameReward
{
    public static GameReward Inst = new GameReward();

    private static GameReward _gameReward = null;

    public Animation ani;

    public void ShowReward(MsgGiftItem[] items, MsgArtifactAddition artifactAddition = null, bool isPlaySound = true)
    {
        // The view sorts the list it gets in place, so copying keeps the caller's array order
        // unchanged.
        ShowReward(new List<MsgGiftItem>(items), artifactAddition, isPlaySound);
    }

    public void ShowReward(List<MsgGiftItem> msgGiftItems, MsgArtifactAddition artifactAddition = null, bool isPlaySound = true)
    {
        if (msgGiftItems != null && msgGiftItems.Count > 0)
        {
            // The boundary is inclusive: 5 items open "reward_5", 6 open "reward".
            if (msgGiftItems.Count <= 5)
            {
                GameRewardView rewardView5 = UIPopup.Load<GameRewardView>("ui_common", "reward_5");
                // If the prefab fails to load, the rewards are not shown and nothing else happens.
                if (rewardView5 != null)
                {
                    //显示奖励,抽到神器合X种类提示
                    rewardView5.ShowReward(msgGiftItems, artifactAddition, isPlaySound);
                }
            }
            else
            {

                GameRewardView rewardView = UIPopup.Load<GameRewardView>("ui_common", "reward");
                if (rewardView != null)
                {
                    //显示奖励,抽到神器合X种类提示
                    rewardView.ShowReward(msgGiftItems, artifactAddition, isPlaySound);
                }
            }
        }
        else {
            Debug.Log("rewards count err!");
        }
    }
}
