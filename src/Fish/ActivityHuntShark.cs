/*
 * Keeps the shark-hunt activity state in one shared instance. This covers torpedo count, boss
 * health, rankings, hero list, VIP torpedo privileges and kill odds. The only logic is ChangeData,
 * which reads item changes for the local user and stores the torpedo count. It then raises
 * "update_new_year_data" so views can refresh. The other fields are plain holders set from
 * outside.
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
    public class ActivityHuntShark
    {
        static public ActivityHuntShark inst = new ActivityHuntShark();


        public int can_get_bfirecracker = 0;//可兑换大礼包数目
        public bool isReceived = false;//是否已领取

        public int torpedo = 0;//当日已获得鱼雷
        public int fullHp = 0;//Boss血量
        public int currHp = 0;//Boss当前血量

        public int month = 0;//月
        public int day = 0;//日

        public int maxHurt = 0;//最大伤害
        public int rank = 0;//排名

        public string date;

        public int myRank = 0;//个人排名
        public int myScore = 0;//个人评分
        //英雄榜
        public List<MsgSeckillingRank.RankDataClass> heros;
        public List<HurtItem> hurtItems = new List<HurtItem>();//伤害排行榜
        public List<HurtItem> yesterday = new List<HurtItem>();//昨日排名
        public List<MsgSeckillingRank.RankRewardClass> heroItems = new List<MsgSeckillingRank.RankRewardClass>();
        public Dictionary<string, int> vipPrivilege = new Dictionary<string, int>();//当前vip等级鱼雷特权
        public Dictionary<string, int> fishDrop = new Dictionary<string, int>();//鱼雷击杀概率
        public int hitCount = 0;

        public class HurtItem
        {
            public int rank = 0;//排名
            public string itemIcon;//物品图标
            public int itemCount = 0;//物品数量
            public string userName;//玩家昵称
            public int score = 0;//个人分数
        }

        /// <summary>
        /// Only item 3122 is read, and its value replaces torpedo rather than being added to it.
        /// The method returns after the first match, so any later entries in the same change
        /// message are not examined.
        /// </summary>
        public void ChangeData(MsgChg msg) {
            // Change messages can name any player, so those for other users are dropped before any
            // state is touched.
            if (msg.userId != Me.userId)
            {
                return;
            }
            Dictionary<int, int> itemCounts = msg.itm;
            if (itemCounts.Count > 0) {
                foreach (var entry in itemCounts) {
                    if (entry.Key == 3122){
                        this.torpedo = entry.Value;
                        // The event fires only when item 3122 is present. Changes to other items
                        // leave listeners unnotified.
                        EventCenter.Trigger("update_new_year_data");
                        return;
                    }
                }
            }
        }

    }

}
