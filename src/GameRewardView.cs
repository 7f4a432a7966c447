/*
 * Reward popup that shows up to ten items. ShowReward sorts the items by id, plays the animation
 * "reward_N", fills child slots named "1".."N" under bg, picks a sound and shows the artifact
 * bonus text. A countdown started in Start ticks once a second. When it runs out, or the close
 * button is pressed, the item icons fly toward the seat's HUD (in the game scene only) and the
 * window is destroyed. Items past the tenth are shown by opening another popup from OnDestroy;
 * with none left it fires "lottery_reward_ani_finish" instead.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Fish;
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine.SceneManagement;

public class GameRewardView : WindowBase
{
    /// <summary>
    /// The first tick runs at once, so the label shows 4, 3, 2, 1 and the window starts closing 3 s
    /// after Start.
    /// </summary>
    int countTime = 5;
    /// <summary>
    /// Used both as the icon flight time and as the destroy delay, so the window lasts exactly as
    /// long as the flight.
    /// </summary>
    float recoveryTime = 0.7f;

    public TextMeshProUGUI timeText;
    public Image bg;
    public Animation ani;

    private static GameReward _gameReward = null;

    /// <summary>
    /// Filled by ShowReward and read by ItemRecoveryGame to fly the icons.
    /// </summary>
    List<GameRewardItem> itemList = new List<GameRewardItem>();
    /// <summary>
    /// Items past the tenth: 23 items leave 13 here, the next popup keeps 3, and those 3 then open
    /// "reward_5".
    /// </summary>
    List<MsgGiftItem> remainingItems;


    public GameObject artifactImg;
    public TextMeshProUGUI artifactAdd;

    void Start()
    {
        InvokeRepeating("CountDown", 0, 1);
    }

    void OnDestroy()
    {
        if(remainingItems != null && remainingItems.Count > 0)
        {
            GameReward.Inst.ShowReward(remainingItems);
        }
        else
        {
            EventCenter.Trigger("lottery_reward_ani_finish");
        }
    }

    public void ShowReward(List<MsgGiftItem> msgGiftItems, MsgArtifactAddition artifactAddition = null, bool isPlaySound = true)
    {
        // Sorts the caller's list in place by ascending id, so the first ten by id are the ones
        // shown here.
        msgGiftItems?.Sort(new RewardsItemComparer());
        if(msgGiftItems != null && msgGiftItems.Count > 10)
        {
            remainingItems = msgGiftItems.GetRange(10, msgGiftItems.Count - 10);
        }

        if (msgGiftItems != null && msgGiftItems.Count > 0)
        {
            // The count also picks the animation clip: 3 items play "reward_3".
            int rewardGroupCount = Math.Min(msgGiftItems.Count, 10);

            ani.Play("reward_" + rewardGroupCount);

            bool hasCaiQu = false;
            bool hasBoom = false;
            bool hasGift = false;
            bool hasArtifact = false;

            for (int i = 0; i < rewardGroupCount; i++)
            {
                // Requires bg to have children named "1" up to the count, each with a
                // GameRewardItem.
                GameRewardItem item = bg.transform.Find((i + 1).ToString()).GetComponent<GameRewardItem>();
                MsgGiftItem showItem = msgGiftItems[i];
                item.SetItemData(showItem);
                itemList.Add(item);

                // A fixed set of ids marks the draw sound; the other flags come from item icon
                // name prefixes.
                if (showItem._id == 3106 || showItem._id == 3107 || showItem._id == 3108 || showItem._id == 3109 || showItem._id == 3553 || showItem._id == 3110)
                {
                    hasCaiQu = true;
                }

                //声音
                Config.Item itemInfo = Config.GetItem(showItem._id);
                if (itemInfo != null)
                {
                    if (itemInfo.icon.StartsWith("icon_paotai"))
                    {
                        hasBoom = true;
                    }

                    if (itemInfo.icon.StartsWith("icon_lihe"))
                    {
                        hasGift = true;
                    }

                    if (itemInfo.icon.StartsWith("icon_sq"))
                    {
                        hasArtifact = true;
                    }
                }

                // Runs inside the loop with the flags gathered so far, so each item can play a
                // sound. The priority is artifact, then gift, then boom, then draw.
                if (Game.isLzlAudioOpen && isPlaySound)
                {
                    if (hasArtifact)
                    {
                        Audio.PlayEffect("linzhiling_activity_shenqi");
                    }
                    else if (hasGift)
                    {
                        Audio.PlayEffect("linzhiling_activity_chibang");
                    }
                    else if (hasBoom)
                    {
                        Audio.PlayEffect("linzhiling_activity_paotai");
                    }
                    else if (hasCaiQu)
                    {
                        Audio.PlayEffect("linzhiling_activity_draw");
                    }
                }
            }
        }
        else
        {
            // With nothing to show, the window closes after recoveryTime; OnDestroy then sends the
            // finish event because remainingItems is null.
            CancelInvoke("CountDown");
            Destroy(gameObject, recoveryTime);
        }

        // A ratio of 0 keeps the bonus hidden. Item 3555 selects one format string and any other
        // id the second, with the ratio filled in.
        if (artifactAddition != null && artifactAddition.ratio != 0)
        {
            artifactImg.SetActive(true);
            if (artifactAddition.itemId == 3555)
            {
                artifactAdd.text = string.Format(Config.Str("string_shenqijubaopenshengxiao"), artifactAddition.ratio);
            }
            else
            {
                artifactAdd.text = string.Format(Config.Str("string_shenqichibangshengxiao"), artifactAddition.ratio);
            }
        }

        Audio.PlayEffect("reward");
    }

    public void OnBtnClose()
    {
        // Stops the countdown so it cannot start a second recovery, and destroys after 0.05 s
        // instead of recoveryTime.
        CancelInvoke("CountDown");
        ItemRecovery();
        Destroy(gameObject, 0.05f);
    }

    void CountDown()
    {
        countTime--;
        timeText.text = countTime.ToString();
        if (countTime <= 1)
        {
            CancelInvoke("CountDown");
            ItemRecovery();
            Destroy(gameObject, recoveryTime);
        }
    }

    void ItemRecovery()
    {
        // Only the game scene flies icons; the lobby runs ItemRecoveryLobby, and any other scene
        // triggers "MAGIC_RESULT_FINISH".
        if(SceneManager.GetActiveScene().name == "game")
        {
            ItemRecoveryGame();
        }
        else if(SceneManager.GetActiveScene().name == "lobby")
        {
            ItemRecoveryLobby();
        }
        else
        {
            EventCenter.Trigger("MAGIC_RESULT_FINISH");
        }
    }

    void ItemRecoveryGame() 
    {
        int seat = Position.GetRelativeSeat(Game.seatId);

        for (int i = 0; i < itemList.Count; i++)
        {
            var item = itemList[i];

            // The slot's first child is taken as the icon to move.
            GameObject itemIcon = item.transform.GetChild(0).gameObject;
            // Gold and diamond fly to the seat's property position; every other type flies to its
            // cannon. Both shrink to 0.2 over recoveryTime.
            if (item.itemType == GameRewardItem.ItemType.gold || item.itemType == GameRewardItem.ItemType.diamond)
            {
                Vector2 pos = Position.GetPropertyPositionUI(seat);

                itemIcon.RunAction(GAction.Spawn(GAction.MoveTo(recoveryTime, pos).Ease(EaseType.QuadOut), GAction.ScaleTo(recoveryTime, 0.2f, 0.2f)));
            }
            else //激光，大炮
            {
                Vector2 pos = Position.GetCannonPositionUI(seat);

                itemIcon.RunAction(GAction.Spawn(GAction.MoveTo(recoveryTime, pos).Ease(EaseType.QuadOut), GAction.ScaleTo(recoveryTime, 0.2f, 0.2f)));
            }
        }
    }

    void ItemRecoveryLobby()
    {
        
    }

    private class RewardsItemComparer : IComparer<MsgGiftItem>
    {
        public int Compare(MsgGiftItem x, MsgGiftItem y)
        {
            // Negative when x has the smaller id, giving ascending order.
            return x._id - y._id;
        }
    }
}
