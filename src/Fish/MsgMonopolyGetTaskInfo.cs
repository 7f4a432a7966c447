/*
 * Parses the quest task list and the claim-rewards reply. MsgMonopolyGetTaskInfo turns each entry
 * of quest_task_info into an Item that shows only its first reward, then sorts the list with
 * Item.CompareTo so claimable tasks come first. MsgMonopolyGetTaskReward maps each claimed reward
 * name to an item id. Both leave their lists unfilled when result.code is nonzero.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;

namespace Fish
{
    /// <summary>
    /// /game/quest/task/info 获取任务列表
    /// init_dynamic_data: {"gold":5,"gem":0,"energy":1}
    /// quest_task_info: 任务列表信息
    /// 		task_id: 任务ID
    /// 		desc: 任务描述
    /// 		cur_progress: 任务当前进度
    /// 		max_progress: 任务完成进度
    /// 		num_completions: 任务完成次数，一次为可以领取一次奖励
    /// 		wait_claim_rewards: 任务完成产出了奖励，但是未领取
    /// 		rewarded: 奖励是否已经领取
    /// 		next_accept_time: 下次接取时间，如果是-1，表示已经达到全局次数上限，以后就不能再接了
    /// 		end_time: 任务结束时间
    /// 		reward_items: 任务奖励物品
    /// 			name: 名字
    /// 			client_name: 前端名字
    /// 			display: 显示的名字
    /// 			count: 数量
    /// </summary>
    public class MsgMonopolyGetTaskInfo : MsgBase
    {
        public class Item : IComparable
        {
            public string taskId;
            public string itemIcon;
            public int itemCount;
            public string desc;
            public int curValue;   //当前完成度
            public int maxValue;  //目标完成度
            public bool rewarded;   //是否已完成

            /// <summary>
            /// Ranks tasks into three groups: completed but unclaimed (curValue &gt;= maxValue and
            /// not rewarded) first, then unclaimed tasks still in progress, then rewarded ones.
            /// E.g. a task at 5/5 unclaimed sorts before one at 2/5, and both sort before a
            /// rewarded task; tasks in the same group compare equal.
            /// </summary>
            public int CompareTo(object obj)
            {
                Item target = (Item)obj;
                bool curCompleted = !rewarded && curValue >= maxValue;
                bool targetCompleted = !target.rewarded && target.curValue >= target.maxValue;
                if ((!rewarded && target.rewarded) || (curCompleted && !targetCompleted))
                {
                    return -1;
                }
                if ((rewarded && !target.rewarded) || (!curCompleted && targetCompleted))
                {
                    return 1;
                }
                return 0;
            }
        }

        public int code;
        public List<Item> items = new List<Item>();

        public MsgMonopolyGetTaskInfo(JObject jobj)
        {
            JObject result = (JObject)jobj["result"];
            code = Int(result, "code");
            if (code != 0)
            {
                return;
            }

            // items stays empty when code is nonzero.
            JArray questArray = (JArray)result["quest_task_info"];
            for (int i = 0; i < questArray.Count; i++)
            {
                JObject quest = (JObject)questArray[i];
                Item item = new Item();
                item.taskId = String(quest, "task_id");
                // Each task needs at least one entry in reward_items, since only index 0 is read;
                // any further rewards are not shown.
                JObject firstReward = (JObject)((JArray)quest["reward_items"])[0];
                item.itemIcon = Config.GetItemIcon((string)firstReward["name"]);
                item.itemCount = Int(firstReward, "count");
                item.desc = String(quest, "desc");
                item.curValue = Int(quest, "cur_progress");
                item.maxValue = Int(quest, "max_progress");
                item.rewarded = Bool(quest, "rewarded");//是否已经领取
                items.Add(item);
            }
            // List.Sort is not stable, so tasks within one group may not keep the server's order.
            items.Sort();
        }
    }

    /// <summary>
    /// /game/quest/task/claim_rewards 领取任务奖励
    /// </summary>
    public class MsgMonopolyGetTaskReward : MsgBase
    {
        public int code;
        public List<MsgGiftItem> rewards;

        public MsgMonopolyGetTaskReward(JObject jobj)
        {
            JObject result = (JObject)jobj["result"];
            code = Int(result, "code");
            if (code != 0)
            {
                return;
            }

            // rewards is created only on success, so it stays null when code is nonzero, unlike
            // the items list above.
            rewards = new List<MsgGiftItem>();
            JArray itemArray = (JArray)result["reward_items"];
            for (int i = 0; i < itemArray.Count; i++)
            {
                JObject item = (JObject)itemArray[i];
                int itemId = Config.GetItemId((string)item["name"]);
                int count = Int(item, "count");
                rewards.Add(new MsgGiftItem(itemId, count));
            }
        }
    }
}
