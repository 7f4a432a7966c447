/*
 * Three message types parse holiday event replies, each from a "result" object. One carries only
 * the status of a purchase. Another builds a nested event record with its task list from
 * result.info.info. The last turns the first entry of a rewards array into a single item id and
 * count.
 */
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
namespace Fish
{
    /// <summary>
    /// Purchase reply: userId, gameId and code only, each with 0 as the fallback.
    /// </summary>
    public class MsgChristmasBuyYuBi : MsgBase
    {
        public int userId;
        public int code;
        public int gameId;
        public MsgChristmasBuyYuBi(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            this.userId = this.Int(result, "userId",0);
            this.gameId= this.Int(result, "gameId",0);
            this.code = this.Int(result, "code",0);
        }
    }
    public class MsgChristmasEggActInfo : MsgBase
    {
        public class Info1
        {
            public class Info2
            {
                public class Task
                {
                    public int Id;
                    public int finished;
                    public int activeTaskGunLevel;
                    public int hasReward;
                }
                public List<Task> Tasks;
                public int startTime;
                public int endTime;
                public int buyYubiLeftTimes;
            }
            public string Id;
            public Info2 info2;
        }
        public int userId;
        public int gameId;
        public Info1 info1;
        public MsgChristmasEggActInfo(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            this.userId = this.Int(result, "userId",0);
            this.gameId = this.Int(result, "gameId",0);
            JObject info1 =(JObject)result.GetValue("info");
            this.info1 = new Info1();
            this.info1.Id = this.String(info1, "Id","");
            // The task list sits two levels down, at result.info.info.task; if a level is missing,
            // the next GetValue or Count runs on null and throws.
            JObject info2=(JObject)info1.GetValue("info");
            this.info1.info2 = new Info1.Info2();
            this.info1.info2.buyYubiLeftTimes= this.Int(info2, "buyYubiLeftTimes",0);
            this.info1.info2.endTime = this.Int(info2, "endTime",0);
            this.info1.info2.startTime = this.Int(info2, "startTime",0);
            JArray taskArray=(JArray) info2.GetValue("task");
            this.info1.info2.Tasks = new List<Info1.Info2.Task>();
            for(int i=0;i<taskArray.Count;i++)
            {
                Info1.Info2.Task task = new Info1.Info2.Task();
                JObject taskObj =(JObject) taskArray[i];
                task.activeTaskGunLevel = this.Int(taskObj, "activeTaskGunLevel", 0);
                task.finished = this.Int(taskObj, "finished", 0);
                task.hasReward = this.Int(taskObj, "hasReward", 0);
                // Task ids are read from lowercase "id", while the outer record uses "Id".
                task.Id = this.Int(taskObj, "id", 0);

                this.info1.info2.Tasks.Add(task);
            }
        }
    }
    public class MsgChristmasEggGetReward : MsgBase
    {
        public int userId;
        public int code;
        public int gameId;
        public int eggIndex;
        public Dictionary<int, int> rewards;
        public MsgChristmasEggGetReward(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            this.code = this.Int(result, "code", 0);
            this.userId = this.Int(result, "userId", 0);
            this.gameId = this.Int(result, "gameId", 0);
            this.eggIndex = this.Int(result, "eggIndex", 0);
            JArray rewardArr = (JArray)result.GetValue("rewards");
            this.rewards = new Dictionary<int, int>();
            // Only the first reward is read; further entries are ignored, and an empty array
            // leaves rewards empty.
            if (rewardArr.Count > 0)
            {
                JObject rewardObj = (JObject)rewardArr[0];
                string type=this.String(rewardObj, "type",""); 
                  int count = this.Int(rewardObj, "count",0);
                int itemId = 0;
                if(type == "item")
                {
                    // Item rewards give a numeric kindId from which 10000 is subtracted, so 10205
                    // becomes 205.
                    itemId = this.Int(rewardObj, "kindId",0)-10000;
                }
                else if(type == "asset")
                {
                    // Asset rewards give kindId as text: "user:chip" maps to 101 and
                    // "user:diamond" to 102.
                    if (this.String(rewardObj, "kindId","") == "user:chip")
                    {
                        itemId = 101;
                    }
                    else if(this.String(rewardObj, "kindId","") ==  "user:diamond")
                    {
                        itemId = 102;
                    }
                }

                // Any other type or asset name leaves itemId at 0, so the count is stored under
                // key 0.
                this.rewards.Add(itemId, count);
            }
        }
    }
}
