/*
 * Holds the growth big-gift activity state in one shared instance: whether the activity is
 * unlocked, plus two reward lists of growth-up item data.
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
    public class ActivityGrowthBigGift
    {
        static public ActivityGrowthBigGift inst = new ActivityGrowthBigGift();

        public bool isUnlock;//是否开通此活动
        public List<MsgGrowUpItemData> gunUpReward;//成长返利装饰炮
        public List<MsgGrowUpItemData> growUpFundReward;//成长基金
  
    }
}
