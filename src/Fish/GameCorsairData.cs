/*
 * Holds the corsair (pirate) mode state in one shared instance. This covers a 35-cell board,
 * player position, level gains, boss health, hunting timers, reward lists and daily reward counts.
 * Other code fills these fields. GetRewardIcon picks a reward's sprite, using fixed sprites for a
 * few ids and config icons for the rest.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using LitJson;
using Newtonsoft.Json.Linq;
using Random = UnityEngine.Random;

namespace Fish
{
    public class GameCorsairData
    {
        static public GameCorsairData inst = new GameCorsairData();
        /// <summary>
        /// Holds one int per board cell, 35 cells in all.
        /// </summary>
        public int[] map = new int[35];
        public int mission;
        public int pos;
        public int prePos;
        public float score;
        public float code;
        public int leftSeconds;
        public int totalGain;
        public int[] levelGains;
        public int level;
        public bool isOver;
        public int attackType;
        public int hitValue;
        public bool isDouble;
        public int huntingLeftSeconds;
        public int hitTimes;
        public int type;
        public int round;
        public int moveType;
        public int nextPos;
        public Vector2 dir;
        /// <summary>
        /// Boss health starts full at 10000 until server data replaces it.
        /// </summary>
        public int totalBlood = 10000;
        public int leftBlood = 10000;
        public int startTs = 100000;
        public bool isDoubleReward = true;
        public float dailyRewardLeftSeconds = 0.0f;
        public const int itemId = 3559;
        public List<MsgCommonItem> pirateRewardItems = new List<MsgCommonItem>();
        public List<MsgCommonItem> rewardItems = new List<MsgCommonItem>();
        public int dailyRewardTotalCount = 10;
        public int dailyRewardDayUseCount = 10;
        public bool alreadyGet = true;
        public MsgCommonItem dailyRewardItem = new MsgCommonItem();
        public int itemCount;
        public int itemTotalCount = 10;
        public bool isGetItem = false;
        public bool isShowTip;
        public int fishId = 0;

        public void SetReward()
        {
        }

        /// <summary>
        /// Ids 101, 102, 103 and 3104 use fixed sprites, with 101 coming from the corsair atlas.
        /// Any other id uses its config icon from "atlas_icon". An id unknown to config falls back
        /// to the gold icon, so a sprite lookup is always attempted.
        /// </summary>
        public Sprite GetRewardIcon(MsgCommonItem itm)
        {
            Sprite sprite;
            if (itm.itemId == 101)
            {
                sprite = Asset.LoadSprite("atlas_game_corsair", "haidao_coin");
            }
            else if (itm.itemId == 102)
            {
                sprite = Asset.LoadSprite("atlas_icon", "icon_diamond4");
            }
            else if (itm.itemId == 103)
            {
                sprite = Asset.LoadSprite("atlas_icon", "icon_medal");
            }
            else if (itm.itemId == 3104)
            {
                sprite = Asset.LoadSprite("atlas_icon", "icon_fury_none");
            }
            else
            {
                if (Config.GetItem(itm.itemId) == null)
                {
                    sprite = Asset.LoadSprite("atlas_icon", "icon_gold5");
                }
                else
                {
                    sprite = Asset.LoadSprite("atlas_icon", Config.GetItem(itm.itemId).icon);
                }
            }
            return sprite;
        }
    }

}
