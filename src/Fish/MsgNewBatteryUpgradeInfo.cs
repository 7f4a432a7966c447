/*
 * Builds the cannon upgrade table. The reply holds the parallel arrays new_batterys,
 * upgraded_levels and consumes, matched by index, so they must have the same length. Each index
 * becomes a MsgWeaponCrg whose cost list and maxLevel come from the first entry of its consumes
 * object. The current cannon and the default selected level come from the first entry of
 * cur_battery.
 */
using Fish;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Fish
{
    public class MsgWeaponCrg
    {
        //武器id
        public int crgId;
        //最大可升级等级
        public int maxLevel;
        //当前等级
        public int curLevel;
        //升级消耗物品id
        public int consumeItemId;
        public List<int> consumes = new List<int>();
        //升级下一级消耗物品数量
        public int nextLevelConsume
        {
            get
            {
                // consumes[k] is the cost to go from level k+1 to k+2. E.g. costs [2,100,200,650]
                // give maxLevel 5: at level 1 the next cost is 2, at level 4 it is 650, and at
                // level 5 or level 0 it is 0.
                if (curLevel >= 1 && curLevel < maxLevel && curLevel<=consumes.Count)
                {
                    return consumes[curLevel - 1];
                }
                return 0;
            }
        }

        /// <summary>
        /// Needs curLevel from 1 to consumes.Count, since it reads consumes[curLevel - 1] directly;
        /// returns false when the bag has no entry for consumeItemId.
        /// </summary>
        public bool CheckConsume()
        {
            BagItemInfo info = Bag.inst.GetItemInfoById(consumeItemId);
            if (info == null)
            {
                return false;
            }
            return info.count >= consumes[curLevel - 1];
        }

    }
    public class MsgNewBatteryUpgradeInfo : MsgBase
    { public int curCrgId;//当前炮座id
      public int selLevel;//每次显示默认选中的炮座
        public List<MsgWeaponCrg> list = new List<MsgWeaponCrg>();
        public MsgNewBatteryUpgradeInfo(JObject jobj)
        {   
            JObject ret = (JObject)jobj["result"]["ret"];
            //{"msgId":2126,"result":{"ret":{"new_batterys":[4202,4209,4318,4326],"cur_battery":{"4326":80},"action":"success","upgraded_levels":[1,1,1,1],"consumes":[{"item:7100":[40000]},{"item:7100":[40000]},{"item:7100":[2,100,200,250,650]},{"item:7100":[2,100,200,650]}],"code":0},"userId":1005869},"result_render":1}
            JArray new_batterys=(JArray)ret["new_batterys"];
            JArray upgraded_levels = (JArray)ret["upgraded_levels"];
            JArray consumes = (JArray)ret["consumes"];

            //消耗数据
            for (int i = 0; i < new_batterys.Count; i++)
            {
                var crg = new MsgWeaponCrg();
                crg.crgId = (int)new_batterys[i];
                crg.curLevel = (int)upgraded_levels[i];
                bool hasCost = false;           
                foreach (var item in (JObject)consumes[i])
                {
                    crg.consumeItemId = Config.GetItemId(item.Key);
                                                
                    JArray elements = (JArray)item.Value;
                    for (int j = 0; j < elements.Count; j++)
                    {
                        crg.consumes.Add((int)elements[j]);
                    }
                    hasCost = true;
                    break;
                }            
                
                // With no cost entry the cannon counts as maxed at level 1; e.g.
                // {"item:7100":[40000]} gives maxLevel 2.
                crg.maxLevel = hasCost ? (crg.consumes.Count + 1) : 1;
                list.Add(crg);
            }
            //当前炮座id
            var cur_battery =(JObject)ret["cur_battery"];

            foreach (var item in cur_battery)
            {
                this.curCrgId = int.Parse(item.Key);
                //没有默认选中，防错
                this.selLevel = (int)item.Value;
                break;
            }
        }

    }
}
