/*
 * Parses the result of one board move: spin_num, the cells walked in move_path_list, a reward list
 * for each step in move_reward_list, mission prizes and lottery_count. Every item reward found is
 * registered with HandlerPlayerProperty and keeps the returned evtId, so constructing the message
 * has side effects. It also reads MonopolyData.missionId and mission_rewards, so that state must
 * be current before the reply is parsed. On a nonzero code only code is set and move_list stays
 * null.
 */
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using UnityEngine;

namespace Fish
{
    public class MsgMonopolyMove : MsgBase
    {
 
        public int code;
        public int spinNum;
        public List<MonoPolyRewardItem> cur_mission_prize = new List<MonoPolyRewardItem>();
        /// <summary>
        /// Holds one inner list per entry of move_reward_list, in the same order; an "empty" step
        /// adds an empty list so indexes still line up with the steps.
        /// </summary>
        public List<List<MonoPolyRewardItem>> move_rewards = new List<List<MonoPolyRewardItem>>();
        /// <summary>
        /// Filled from move_path_list, which must be present: unlike mission_prize and
        /// move_reward_list it has no null check.
        /// </summary>
        public int[] move_list;
        public int lottery_count;
        public MsgMonopolyMove(JObject jobj)
        {
            JObject result = (JObject)jobj.GetValue("result");
            code = Int(result, "code");
            if (code != 0)
            {
                return;
            }

            JObject move_result = (JObject)result.GetValue("move_result");
            spinNum = Int(move_result, "spin_num");
            // mission_prize is optional; even when it is absent, cur_mission_prize can still
            // receive final rewards from a mission step below.
            JArray mission_prize = (JArray)move_result.GetValue("mission_prize");
            if (mission_prize != null)
            {
                for(int i = 0; i < mission_prize.Count; i++)
                {
                    JObject item = (JObject)mission_prize[i];
                    int itemId = Config.GetItemId(String(item, "name"));
                    int count = Int(item, "count");
                    var rewardItem = new MonoPolyRewardItem
                    {
                        itemId = itemId,
                        itemCount = count
                    };
                    // Held like the step rewards, until the chess lands.
                    rewardItem.evtId = HandlerPlayerProperty.inst.RegisterPropertyEvent(40, count, itemId);
                    cur_mission_prize.Add(rewardItem);
                }
            }

            JArray move_path_list = (JArray)move_result.GetValue("move_path_list");
            move_list = new int[move_path_list.Count];
            for(int i = 0; i < move_path_list.Count; i++)
            {
                move_list[i] = (int)move_path_list[i];
            }

            JArray move_reward_list = (JArray)move_result.GetValue("move_reward_list");

            if (move_reward_list != null)
            {
                for(int i=0;i< move_reward_list.Count; i++)
                {
                    JObject cur = (JObject)move_reward_list[i];
                    List<MonoPolyRewardItem> cur_move_reward = new List<MonoPolyRewardItem>();
                    
                    var type = String(cur, "type");
                    // E.g. move_reward_list [{type:"empty"},{type:"ratio",reward:1.5}] gives
                    // move_rewards [[], [one item with addition 1.5]].
                    if(type == "empty")
                    {
                        move_rewards.Add(cur_move_reward);
                        continue;
                    }

                    int rewardType = 0;
                    // Any type other than the three listed keeps rewardType 0 and is parsed as an
                    // item reward like "common".
                    switch (type)
                    {
                        case "common":
                            rewardType = 0;
                            break;
                        case "ratio":
                            rewardType = 1;
                            break;
                        case "mission":
                            rewardType = 2;
                            break;
                    }
                    // Common and mission steps carry item arrays in "reward"; each item gets its
                    // own event registration and the step's type.
                    if(rewardType == 0 || rewardType == 2)
                    {

                        JArray rewardArray = (JArray)cur.GetValue("reward");
                        for (int j = 0; j < rewardArray.Count; j++)
                        {
                            JObject item = (JObject)rewardArray[j];
                            int itemId = Config.GetItemId(String(item, "name"));
                            int count = Int(item, "count");

                            var rewardItem = new MonoPolyRewardItem
                            {
                                type = rewardType,
                                itemId = itemId,
                                itemCount = count
                            };
                            rewardItem.evtId = HandlerPlayerProperty.inst.RegisterPropertyEvent(40, count, itemId);
                            cur_move_reward.Add(rewardItem);
                        }
                        // When the mission counter has reached the mission list length, the final
                        // rewards are earned too: held with the mission prize until the chess lands.
                        if(rewardType == 2&&MonopolyData.missionId== MonopolyData.mission_rewards.Count)
                        {
                            // The entries of final_rewards are copied into new items with type 2,
                            // so the shared MonopolyData list itself is not changed.
                            List<MonoPolyRewardItem> final_rewards = MonopolyData.finalRewards;
                            for (int j = 0; j < final_rewards.Count; j++)
                            {
                                var cur_reward = final_rewards[j];
                                var evtId = HandlerPlayerProperty.inst.RegisterPropertyEvent(40, cur_reward.itemCount, cur_reward.itemId);
                                cur_mission_prize.Add(new MonoPolyRewardItem { type = 2, itemId = cur_reward.itemId, itemCount = cur_reward.itemCount, evtId = evtId });
                            }
                            
                        }
                    }
                    else
                    {
                        // A ratio step has no item: its "reward" is read as a float into addition,
                        // and no property event is registered.
                        var rewardItem = new MonoPolyRewardItem
                        {
                            type = rewardType,
                            addition = Float(cur, "reward")
                        };
                        cur_move_reward.Add(rewardItem);
                    }
                    move_rewards.Add(cur_move_reward);
                }
            }
            // lottery_count is read from move_result, not from result.
            lottery_count = Int(move_result, "lottery_count");

        }
    }
}
