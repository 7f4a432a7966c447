/*
 * Parses an activity-update notice: the action string, gameId and every activity key in
 * openNewAct, kept in the order sent. openNewAct must be present, since it is read without a null
 * check.
 */
using Fish;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;

namespace Fish
{
    public class MsgNewActivityUpdate : MsgBase
    {
        //{ "msgId":2018,"result":{"action":"add","openNewAct":["equip_act_0524_1_s1","goldact_act_0524_1_s1","monopoly_act_0531_1_s1"],"gameId":21,"code":0},"result_render":0}
        public string action;
        public List<string> openNewAct = new List<string>();
        public int gameId;
        public MsgNewActivityUpdate(JObject obj)
        {
            var result = (JObject)obj.GetValue("result");
            action = String(result, "action");
            gameId = Int(result, "gameId");
            var jArray = (JArray)result.GetValue("openNewAct");
            for(int i = 0; i < jArray.Count; i++)
            {
                openNewAct.Add((string)jArray[i]);
            }
        }
    }
}
