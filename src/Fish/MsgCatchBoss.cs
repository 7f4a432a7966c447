/*
 * Parses a boss catch reply from "result" into seat, fish, round and weapon fields plus a list of
 * gained items. While walking the gain array, it records the count of item id 1 in the gain field.
 * That running value is then copied onto items with ids 3106 to 3109.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
namespace Fish
{
    public class MsgCatchBoss : MsgBase
    {
        public int gameId;
        public int seatId;
        public int fId;
        public int fFlg;
        public int rounds;
        public long gain;
        public int boxId;
        public int weaponId;
        public bool isCarrierBall;
        public int awake_round;
        public int max_rounds;
        public List<MsgCommonItem> items = new List<MsgCommonItem>();
        public MsgCatchBoss(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            this.gameId = this.Int(result, "gameId", 0);
            this.seatId = this.Int(result, "seatId", 0);
            this.fId = this.Int(result, "fId", 0);
            this.fFlg = this.Int(result, "fFlg", 0);
            this.rounds = this.Int(result, "rounds", 0);
            this.awake_round = this.Int(result, "awake_round", 0);
            this.max_rounds = this.Int(result, "max_rounds", 0);
            this.weaponId = this.Int(result, "wpId", 0);
            this.boxId = this.Int(result, "boxId", 0);
            this.isCarrierBall= this.Bool(result, "is_carrier_ball", false);
            // Without a gain array, items stays empty and gain keeps 0.
            if(result["gain"]!=null)
            {
                JArray gainArray=(JArray)result.GetValue("gain");
                for(int i=0;i<gainArray.Count;i++)
                {
                    JObject itemObj = (JObject)gainArray[i];
                    long count = this.Long(itemObj, "count", 0);
                    int itemId = this.Int(itemObj, "itemId", 0);
                    MsgCommonItem item = new MsgCommonItem();
                    item.itemId = itemId;
                    item.itemCount = count;
                    // If id 1 appears more than once, the last count wins.
                    if(itemId==1)
                    {
                        this.gain = count;
                    }
                    // The copy uses gain as set so far, so order matters: with [{itemId 1, count
                    // 500}, {itemId 3107}] the second item gets 500, but if 3107 comes first it
                    // gets 0.
                    if (itemId == 3106 || itemId == 3107 || itemId == 3108 || itemId == 3109)
                    {
                        item.gain = this.gain;
                    }
                    this.items.Add(item);
                }
            }
        }
    }
}
