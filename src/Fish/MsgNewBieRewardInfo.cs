/*
 * Parses the newbie lottery state for the player's current room. The room key is the first five
 * characters of Game.roomId and is looked up in info to fill the current-room view. A second pass
 * over rooms_order then sums the draws of every room, up to the current id, that still has draws
 * left, and the first such room replaces the cost and reward lists. The result therefore depends
 * on the global Game.roomId at construction time.
 */
using Fish;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;

namespace Fish
{
    public class MsgNewBieRewardInfo : MsgBase
    {
        //{"msgId":2131,"result":{"info":{"43001":{"cost_chip":100000,"cost_chip_conf":[100000,200000,300000],"lottery_count":3,"fowfmpqfts":[12,14,16]}},"code":0,"fowfmpqft":20,"show_type":0},"result_render":1}
        public float rewardNum;
        public double costChip;
        public int lotteryCount;
        public List<double> costChipConfig;
        public List<float> rewardConfig;
        public long endTime;
        public bool isShow;
        public int rewardType;//奖励活动类型，1、不显示，2、显示特殊奖励，3、显示还剩抽取次数，
        public int curRoomLotteryCount;
        public int totalConfigLength;
        public int leftLotteryCount;
        public int totalLotteryCount;
        public bool isInitConfig;
        public bool isLastRoom;
        public bool isLotteryFinish;
        public int huanquCount;
        public List<int> roomList = new List<int>();
        public MsgNewBieRewardInfo(JObject obj)
        {
            var result = (JObject)obj.GetValue("result");
            var info = (JObject)result.GetValue("info");
            
            var rooms_order = (JArray)result.GetValue("rooms_order");
            for(int i = 0; i < rooms_order.Count; i++)
            {
                roomList.Add((int)rooms_order[i]);
            }

            // E.g. a room id that prints as 430011001 gives curRoom "43001", the key format used
            // in info and rooms_order.
            string curRoom = Game.roomId.ToString().Substring(0, 5);
            // isLastRoom is set when the current room equals the last id in rooms_order, so
            // rooms_order must not be empty.
            if (int.Parse(curRoom) == roomList[roomList.Count - 1])
            {
                isLastRoom = true;
            }
            // A missing entry sets isShow to false and leaves costChipConfig and rewardConfig null
            // unless the second pass fills them.
            var roomItem = (JObject)info.GetValue(curRoom);
            if (roomItem != null)
            {
                isShow = true; 
                curRoomLotteryCount = Int(roomItem, "lottery_count");
                var chipConfig = (JArray)roomItem.GetValue("cost_chip_conf");
                costChipConfig = new List<double>();
                for (int i = 0; i < chipConfig.Count; i++)
                {
                    costChipConfig.Add((double)chipConfig[i]);
                }

                var rateConfig = (JArray)roomItem.GetValue("fowfmpqfts");

                rewardConfig = new List<float>();
                for (int i = 0; i < rateConfig.Count; i++)
                {
                    rewardConfig.Add((float)rateConfig[i]);
                }
            }
            else
            {
                isShow = false;
            }
            rewardNum = Float(result, "fowfmpqft");
            endTime = Long(result, "end_time");
            rewardType = Int(result, "show_type");
            for(int i = 0; i < rooms_order.Count; i++)
            {
                int roomId = (int)rooms_order[i];
                var config = (JObject)info.GetValue(roomId.ToString());
                if (config != null)
                {
                    // Compares room ids numerically, not positions in rooms_order, so a room
                    // counts if its id is at most the current one.
                    if (roomId <= int.Parse(curRoom))
                    {
                        int count = Int(config, "lottery_count");
                        var chipConfigs = (JArray)config.GetValue("cost_chip_conf");
                        var rateConfigs = (JArray)config.GetValue("fowfmpqfts");
                        // A room counts only while lottery_count is below the length of
                        // cost_chip_conf. E.g. rooms with 1 of 3 and 0 of 3 draws used give
                        // totalLotteryCount 1, totalConfigLength 6 and leftLotteryCount 5; the
                        // sample room, at 3 of 3, adds nothing.
                        if (count < chipConfigs.Count)
                        {
                            totalLotteryCount += count;
                            totalConfigLength += chipConfigs.Count;
                            leftLotteryCount = totalConfigLength - totalLotteryCount;
                            // The first qualifying room in rooms_order sets lotteryCount and
                            // costChip and overwrites the lists built for the current room above.
                            if (!isInitConfig)
                            {
                                isInitConfig = true;
                                lotteryCount = Int(config, "lottery_count");
                                costChip = Double(config, "cost_chip");

                                costChipConfig = new List<double>();
                                for(int j = 0; j < chipConfigs.Count; j++)
                                {
                                    costChipConfig.Add((double)chipConfigs[j]);
                                }

                                rewardConfig = new List<float>();
                                for(int j = 0; j < rateConfigs.Count; j++)
                                {
                                    rewardConfig.Add((float)rateConfigs[j]);
                                }
                                
                            }
                        }
                    }
                }
            }
        }
    }
}
