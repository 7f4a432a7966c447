/*
 * Parses the gift store listing and the reply to buying a gift. MsgNewGiftStore turns each entry
 * of gift_list into a Package with its display items, choosing icons by item id, then files it
 * into dayLists, weekLists or monthLists by limit_type, keeping the order sent.
 * MsgNewGiftStoreReward maps each rwd entry's name to an item id and count, leaving the list empty
 * when rwd is absent.
 */
using Fish;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;

namespace Fish
{
    /// <summary>
    /// /game/store/gift-list 获取挖矿商城信息
    /// 时效信息
    /// itemId: 每日时效: diamondPick.day; 每周时效: diamondPick.week; 每月时效: diamondPick.month
    /// </summary>
    public class MsgNewGiftStore : MsgBase
    {
        public class Item
        {
            public string icon;
            public string count; // 数量
            public bool special;
        }

        public class Package
        {
            public string prodId;
            public int title;   // 剩余购买次数
            public string icon; // 图标
            public string desc; // 描述
            public int addition;    // 赠送筹码数
            public string tips;
            public int tipsType;
            public List<Item> items;
            public string value; // 价值
            public int countdown;   // 秒
            public int price; // 售价 美分
            public string buyType;
            public string limit_type;
            public bool soldOut; // 已售罄
        }

        public List<Package> packages;


        public List<Package> dayLists = new List<Package>();
        public List<Package> weekLists = new List<Package>();
        public List<Package> monthLists = new List<Package>();

        public MsgNewGiftStore(JObject jobj)
        {
            JObject result = (JObject)jobj.GetValue("result");

            JArray gift_list = (JArray)result.GetValue("gift_list");
            packages = new List<Package>();
            // Each gift ends up in exactly one of the three lists below.
            for (int i = 0, iMax = gift_list.Count; i < iMax; i++)
            {
                JObject giftObj = (JObject)gift_list[i];
                Package package = new Package();
                package.prodId = String(giftObj, "productId"); // 商品id
                // E.g. all_count 3 and bought_count 1 give a title of 2.
                int boughtCount = Int(giftObj, "bought_count");
                int allCount = Int(giftObj, "all_count");
                package.title = allCount - boughtCount; // 剩余购买次数
                package.icon = String(giftObj, "pic");  // 礼包外显图片资源id
                package.desc = String(giftObj, "desc"); // 礼包描述
                package.addition = Int(giftObj, "addition_chip");   // 首购筹码加成倍数
                package.limit_type = String(giftObj, "limit_type");

                //"tips": {
                //    "key": "phw-hy-dj-WKJK-60.2.5-tips-6",
                //    "type": 1,
                //    "disable": false
                //}
                JObject tipsObj = (JObject)giftObj.GetValue("tips");
                // Without a tips object, tips stays null and tipsType stays 0.
                if (tipsObj != null)
                {
                    package.tips = String(tipsObj, "key");
                    package.tipsType = Int(tipsObj, "type");
                }
                package.price = Int(giftObj, "price");
                // Reset for each package, so the crystal icon appears at most once per package.
                bool crystalAdded = false;
                package.items = new List<Item>();
                // items must be present for every gift, since its Count is read without a null
                // check.
                JArray items = (JArray)giftObj.GetValue("items");
                for (int j = 0, jMax = items.Count; j < jMax; j++)
                {
                    JObject itemObj = (JObject)items[j];
                    Item item = new Item();
                    string itemId = String(itemObj, "itemId");
                    // The gold icon is used only for chips in a priced package; chips in a free
                    // package fall through to Config.GetItemIcon.
                    if (package.price > 0 && itemId == "user:chip")
                    {
                        item.icon = "gift_icon_gold";
                    }
                    else if (itemId == "item:13111" || itemId == "item:13112" || itemId == "item:13113" || itemId == "item:13114")
                    {   // 增加颜色水晶的特殊显示
                        // A skipped crystal is dropped before its count is read, so only the first
                        // crystal's count is shown. E.g. items 13111 x5 and 13112 x3 show one
                        // icon_crystal with the count from 5.
                        if (crystalAdded)
                        {
                            // 颜色水晶已经增加一次显示，后续跳过。
                            continue;
                        }
                        crystalAdded = true;
                        item.icon = "icon_crystal";
                    }
                    else if (itemId == "item:13104")
                    {   // 无穷怒气不需要图标显示，只是一个标记
                        item.icon = "icon_fury_none";
                    }
                    else
                    {
                        item.icon = Config.GetItemIcon(itemId);
                    }
                    int number = Int(itemObj, "count");
                    // The count is kept as the string returned by Utils.AbbrWan, not as a number.
                    item.count = Utils.AbbrWan(number);
                    // special is true only when the field equals 1; soldOut below follows the same
                    // rule.
                    item.special = Int(itemObj, "special") == 1;
                    package.items.Add(item);
                }
                package.value = String(giftObj, "label_value");
                package.countdown = Int(giftObj, "countdown");
                package.buyType = String(giftObj, "buy_type");
                package.soldOut = Int(giftObj, "soldOut") == 1;
                // Any limit_type other than perDay or perWeek, including a missing one, goes to
                // monthLists.
                if (package.limit_type == "perDay")
                {
                    dayLists.Add(package);
                }
                else if (package.limit_type == "perWeek")
                {
                    weekLists.Add(package);
                }
                else
                {
                    monthLists.Add(package);
                }

            }
        }
    }

    /// <summary>
    /// /game/player/gift-award  购买挖矿礼包
    /// </summary>
    public class MsgNewGiftStoreReward : MsgBase
    {

        public int code;
        public List<MsgGiftItem> rewards = new List<MsgGiftItem>();


        public MsgNewGiftStoreReward(JObject jobj)
        {
            JObject result = (JObject)jobj.GetValue("result");
            code = Int(result, "code");
            JToken rwdObj = result.GetValue("rwd");
            // code is read first, so a failed reply without rwd still sets code and leaves rewards
            // empty.
            if (rwdObj == null)
                return;
            JArray rArray = (JArray)rwdObj;
            for (int i = 0; i < rArray.Count; i++)
            {
                JObject rObj = (JObject)rArray[i];
                //itemId：物品ID
                //count：前后相减值
                //order：奖励顺序Id
                //total：合计值
                //reason：原因类型
                //cur：当前物品数量
                int itemId = Config.GetItemId(String(rObj, "name"));
                int count = Int(rObj, "count");
                rewards.Add(new MsgGiftItem(itemId, count));
            }
        }

    }
}
