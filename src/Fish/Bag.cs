/*
 * Keeps the player's inventory in a static list, which fixes display order, and a static
 * dictionary for lookup by item id. Both always hold the same entries. SetBagInfo rebuilds them
 * from a full item-list message after seeding six fixed prop entries. ChangeData then applies
 * per-item count updates for the local user. Give and sell actions are filtered using trade
 * status, the present-limit list and the sell list from SetGameData game 9999. That data therefore
 * has to arrive before items are built to affect them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using LitJson;
using Newtonsoft.Json.Linq;
using Random = UnityEngine.Random;

namespace Fish
{
    ///背包数据类
    ///
    public class BagItemInfo
    {
        public int id;
        public int itemId;
        public bool active;
        public int count;
        public string icon;
        public int expires;
        public JObject paramsObj;
        /// <summary>
        /// Holds the server instance ids of every stack merged into this entry, for example all
        /// emoticon stacks folded into 3684.
        /// </summary>
        public List<int> idArray = new List<int>();
        public List<string> actions = new List<string>();
        public string special = "";
    }

    public class Bag
    {

        public static Bag inst = new Bag();
        /// <summary>
        /// Its order is display order: the six fixed props first, then items in ranges 3451–3480,
        /// then the rest by kind id.
        /// </summary>
        public static List<BagItemInfo> itemArr = new List<BagItemInfo>(); //存储物品的数组
        public static Dictionary<int, BagItemInfo> itemMap = new Dictionary<int, BagItemInfo>(); //存储物品的字典
        public static int tradeStatus = 0;
        /// <summary>
        /// Holds kind ids, which are item id plus 10000, not item ids.
        /// </summary>
        private List<int> presentLimitItems = new List<int>();
        public static int MAX_ITEM_NUM = 10000; //单个物品的最大数据存储，超出最大值将设置为最大值

        /// <summary>
        /// Keyed by item id as a string. A value of 0 removes the sell action.
        /// </summary>
        private Dictionary<string, int> sellLists = new Dictionary<string, int>();

        /// <summary>
        /// 用于物品栏的接收
        /// </summary>
        /// <param name="bagInfo"></param>
        public void SetBagInfo(MsgItemList bagInfo)
        {
            // Seeding first clears both collections and puts the six fixed props at indexes 0 to
            // 5. Server items with the same ids then merge into these entries instead of being
            // added twice.
            SetPermanentItemData();
            // Only the first tab is read.
            MsgItemList.TabsArr tab = bagInfo.tabs[0];
            // Sorting by kind id ascending sets the order in which non-fixed items are appended.
            tab.items.Sort(delegate(MsgItemList.TabsArr.ItemsArr a, MsgItemList.TabsArr.ItemsArr b) { return a.kindId - b.kindId; });
            for (int i = 0; i < tab.items.Count; i++)
            {
                MsgItemList.TabsArr.ItemsArr itmArr = tab.items[i];
                // Server kind ids are offset by 10000; kind 13101 becomes item 3101.
                int itemId = itmArr.kindId - 10000;
                // These five ids never show in the bag. ChangeData skips the same five.
                if (itemId == 3088 || itemId == 3089
                                   || itemId == 3529 || itemId == 3530 || itemId == 3531
                   )
                {
                    continue;
                }

                // Kind ids 13690 and 13684 with counts 2 and 3 both map to 3684, giving one entry
                // with count 5 and both server ids in idArray.
                if (itemId >= 3684 && itemId <= 3699) //将表情道具归到一类
                {
                    itemId = 3684;
                }

                // Items with no config entry are dropped entirely.
                Config.Item cfg = Config.GetItem(itemId);
                if (cfg != null)
                {
                    BagItemInfo item = new BagItemInfo();
                    if (itemMap.ContainsKey(itemId)) //判断物品是存在背包的，返回true表示该物品存在背包中
                    {
                        item = itemMap[itemId];
                    }

                    // A new entry still has itemId 0, while one taken from the map already has its
                    // id. So only new entries are registered, and the first server id becomes the
                    // entry's id.
                    if (item.itemId <= 0)
                    {
                        item.id = itmArr.id;
                        item.itemId = itemId;
                        item.count = 0;
                        //添加到背包物品数据变量中
                        itemMap.Add(itemId, item);
                        itemArr.Add(item);
                    }

                    item.idArray.Add(itmArr.id);
                    // Counts add up across merged stacks. Fixed props start from 0, so their count
                    // is the server total.
                    item.count += itmArr.count;
                    string special = itmArr.special;
                    // For merged stacks, special and expires keep the last non-empty and non-zero
                    // values seen.
                    if (special != "")
                    {
                        item.special = special;
                    }

                    int expires = itmArr.expires;
                    if (expires != 0)
                    {
                        item.expires = expires;
                    }

                    item.icon = cfg.bigIcon;
                 
                    // Actions are copied fresh from config for every merged stack, so the give and
                    // sell filters below run again each time.
                    item.actions = new List<string>(cfg.actions);
                    if (item.actions.Contains("give"))
                    {
                        //无法赠送这个礼券
                        if (tradeStatus==0 || Me.vipLevel < 2 || IsInPresentLimitItems(itemId))
                        {
                            item.actions.Remove("give");
                        }
                    }

                    if (item.actions.Contains("sell"))
                    {
                        // An item missing from the sell list can still be sold, except ids 3106 to
                        // 3109 when laserSaleStatus is off. A listed item with value 0 cannot be
                        // sold.
                        bool isContains = sellLists.ContainsKey(string.Format("{0}", itemId));
                        if (!isContains)
                        {
                            if (!Me.laserSaleStatus && (itemId == 3106 || itemId == 3107 || itemId == 3108 || itemId == 3109))
                            {
                                item.actions.Remove("sell");
                            }
                        }
                        else
                        {
                            if (sellLists[string.Format("{0}", itemId)] == 0)
                            {
                                item.actions.Remove("sell");
                            }
                        }
                    }

                    JArray actionsArr = itmArr.actions; //action的作用，描述这个道具以一种什么样的方式使用，send,通过datas对其进行进一步描述
                    JObject action = new JObject();
                    if (actionsArr.Count > 0)
                    {
                        action = (JObject) actionsArr[0];
                    }

                    // Params are stored only when the first action's "send" value is "send".
                    // Otherwise paramsObj keeps its earlier value.
                    if (actionsArr.Count > 0 && (string) action.GetValue("send") == "send")
                    {
                        item.paramsObj = (JObject) action.GetValue("params");
                    }

                    // Entries in 3451–3480 are pulled out and reinserted at index 6, right after
                    // the six fixed props. Index 6 is always valid because the fixed props are
                    // never in this range and so stay in the list.
                    List<BagItemInfo> movedItems = new List<BagItemInfo>();
                    for (int j = itemArr.Count - 1; j >= 0; j--)
                    {
                        BagItemInfo info = itemArr[j];
                        if (info.itemId >= 3451 && info.itemId <= 3480)
                        {
                            movedItems.Add(info);
                            itemArr.RemoveAt(j);
                        }
                    }

                    itemArr.InsertRange(6, movedItems);
                }
            }
            // Listeners are told once, after the whole list is built.
            EventCenter.Trigger("item_list_recive");
        }

        private void SetPermanentItemData()
        {
            itemArr.Clear();
            itemMap.Clear();

            BagItemInfo inf = new BagItemInfo();
            inf.itemId = 3101; //定时炸弹
            inf.count = 0;
            inf.icon = "icon_lock";
            inf.actions.Add("buy");
            itemMap.Add(inf.itemId, inf);
            itemArr.Add(inf);

            BagItemInfo inf2 = new BagItemInfo();
            inf2.itemId = 3102; //冰冻光波
            inf2.count = 0;
            inf2.icon = "icon_frozen";
            inf2.actions.Add("buy");
            itemMap.Add(inf2.itemId, inf2);
            itemArr.Add(inf2);

            BagItemInfo inf3 = new BagItemInfo();
            inf3.itemId = 3103; //召唤炸弹
            inf3.count = 0;
            inf3.icon = "icon_summon";
            inf3.actions.Add("buy");
            itemMap.Add(inf3.itemId, inf3);
            itemArr.Add(inf3);

            BagItemInfo inf4 = new BagItemInfo();
            inf4.itemId = 3104; //狂暴魔药
            inf4.count = 0;
            inf4.icon = "icon_fury_none";
            inf4.actions.Add("buy");
            itemMap.Add(inf4.itemId, inf4);
            itemArr.Add(inf4);

            BagItemInfo inf5 = new BagItemInfo();
            inf5.itemId = 3110; //炸弹
            inf5.count = 0;
            inf5.icon = "icon_bomb";
            inf5.actions.Add("combo");
            inf5.actions.Add("buy");
            itemMap.Add(inf5.itemId, inf5);
            itemArr.Add(inf5);

            BagItemInfo inf6 = new BagItemInfo();
            inf6.itemId = 3126; //超级炸弹
            inf6.count = 0;
            inf6.icon = "icon_bomb_super";
            inf6.actions.Add("buy");
            itemMap.Add(inf6.itemId, inf6);
            itemArr.Add(inf6);
        }

        /// <summary>
        /// Only game id 9999 carries these settings. The old list is cleared before being replaced
        /// by the message's list.
        /// </summary>
        public void SetGameData(MsgGameData gd)
        {
            if (gd.gameId == 9999)
            {
                presentLimitItems.Clear();
                tradeStatus = gd.gdata.tradeStatus;
                presentLimitItems = gd.gdata.present_limit_items;
                sellLists = gd.gdata.sellLists;
            }
        }

        /// <summary>
        /// Converts an item id to a kind id before the lookup, so 3101 is checked as 13101.
        /// </summary>
        private bool IsInPresentLimitItems(int itemId)
        {
            int id = 10000 + itemId;
            int idx = presentLimitItems.IndexOf(id);
            if (idx < 0)
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        public BagItemInfo GetItemInfoById(int itemId)
        {
            if (itemMap.ContainsKey(itemId))
            {
                return itemMap[itemId];
            }

            return null;
        }

        public int GetItemsLength()
        {
            return itemArr.Count;
        }

        /// <summary>
        /// Returns null when idx is at or past the end of the list.
        /// </summary>
        public BagItemInfo GetItemInfoByIndex(int idx)
        {
            if (idx < itemArr.Count)
            {
                return itemArr[idx];
            }

            return null;
        }

        public BagItemInfo[] GetItemArrs()
        {
            return itemArr.ToArray();
        }

        /// <summary>
        /// Applies absolute counts from a change message for the local user. Existing entries have
        /// their count overwritten, not added to, and unknown items are appended at the end of the
        /// list.
        /// </summary>
        public void ChangeData(MsgChg msg)
        {
            if (msg.userId != Me.userId)
            {
                return;
            }

            Dictionary<int, int> itemCounts = msg.itm;
            if (itemCounts.Count > 0)
            {
                foreach (var entry in itemCounts)
                {
                    // Wing items 3901 to 3999 never enter the bag. One is put on at once when no
                    // wing is worn or it is permanent, sent as a kind id, and wing info is then
                    // requested again.
                    if (entry.Key >= 3901 && entry.Key <= 3999)
                    {
                        if (Wing.inst.dressedWingId == 0 || Config.GetConfigWing(entry.Key).permanent == 1)
                        {
                            NetSender.SendDressWingMsg(entry.Key + 10000);
                        }
                        NetSender.GetWingInfo();
                        continue;
                    }

                    if (entry.Key == 3088 || entry.Key == 3089 || entry.Key == 3529 || entry.Key == 3530 || entry.Key == 3531)
                    {
                        continue;
                    }

                    // Items are matched by item id. Server ids in idArray are not updated here.
                    BagItemInfo item = GetItemInfoById(entry.Key);
                    if (item != null)
                    {
                        item.count = entry.Value;
                        // Zero-count items are dropped unless listed in presentLimitItems (kind ids)
                        // or among the six fixed items, which stay shown at zero.
                        if (!IsInPresentLimitItems(entry.Key) && item.count == 0
                            && !new[] { 3101, 3102, 3103, 3104, 3110, 3126 }.Contains(entry.Key))
                        {
                            RemoveMapItem(entry.Key);
                            RemoveArrItem(entry.Key);
                        }
                    }
                    else
                    {
                        // A new entry is created only when config knows the item, and the same
                        // give and sell filters as SetBagInfo apply. It is not moved next to the
                        // 3451–3480 group.
                        item = new BagItemInfo();
                        Config.Item cfg = Config.GetItem(entry.Key);
                        if (cfg != null)
                        {
                            item.itemId = entry.Key;
                            item.count = entry.Value;
                            item.icon = cfg.bigIcon;
                            item.actions = new List<string>(cfg.actions);
                            if (item.actions.Contains("give"))
                            {
                                //无法赠送这个礼券
                                if (tradeStatus == 0 || Me.vipLevel < 2 || IsInPresentLimitItems(entry.Key))
                                {
                                    item.actions.Remove("give");
                                }
                            }

                            if (item.actions.Contains("sell"))
                            {
                                bool isContains = sellLists.ContainsKey(string.Format("{0}", entry.Key));
                                if (!isContains)
                                {
                                    if (!Me.laserSaleStatus && (entry.Key == 3106 || entry.Key == 3107 || entry.Key == 3108 || entry.Key == 3109))
                                    {
                                        item.actions.Remove("sell");
                                    }
                                }
                                else
                                {
                                    if (sellLists[string.Format("{0}", entry.Key)] == 0)
                                    {
                                        item.actions.Remove("sell");
                                    }
                                }
                            }

                            itemMap.Add(entry.Key, item);
                            itemArr.Add(item);
                        }
                    }
                }

                // The event fires whenever the message has any entries, even if every entry was
                // skipped.
                EventCenter.Trigger("bag_item_change");
            }
        }

        private void RemoveMapItem(int itemId)
        {
            if (itemMap.ContainsKey(itemId))
            {
                itemMap.Remove(itemId);
            }
        }

        private void RemoveArrItem(int itemId)
        {
            // Removing inside foreach is safe only because the loop returns at once, so the
            // enumerator is never advanced after the change. Only the first match is removed.
            foreach (BagItemInfo item in itemArr)
            {
                if (item.itemId == itemId)
                {
                    itemArr.Remove(item);
                    return;
                }
            }
        }

        /// <summary>
        /// expires is in seconds and the server time in milliseconds; the server time is taken to
        /// seconds before the remainder is cast to int.
        /// </summary>
        public string GetOverDueTime(int expires)
        {
            // expires - 1700000000 with 90000 seconds left gives secondsLeft 90000.
            int secondsLeft = (int) (expires - Utils.GetServerNowTime() / 1000);
            if (secondsLeft <= 0)
            {
                // An expired or zero time gives an empty string, so GetItemExpiresDes then formats
                // that empty text into its sentence.
                return "";
            }

            //剩余过期时间计算
            double day = secondsLeft / (24 * 60 * 60);
            string overDueTime = string.Format(Config.Str("string_Xtian2"), Math.Round(day));
            if (Math.Round(day) < 1)
            {
                double hour = secondsLeft / (60 * 60);
                overDueTime = string.Format(Config.Str("string_Xxiaoshi"), Math.Round(hour));
                if (Math.Round(hour) < 1)
                {
                    double min = secondsLeft / 60;
                    overDueTime = string.Format(Config.Str("string_Xfenzhong"), Math.Round(min));
                    if (Math.Round(min) < 1)
                    {
                        overDueTime = string.Format(Config.Str("string_Xmiao"), secondsLeft);
                    }
                }
            }

            return overDueTime;
        }

        public string GetItemExpiresDes(int expires)
        {
            string overDueTime = GetOverDueTime(expires);
            return string.Format(Config.Str("string_Xhouzidongxiaohui"), overDueTime);
        }
    }
}
