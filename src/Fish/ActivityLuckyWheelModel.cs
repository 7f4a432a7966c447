/*
 * Stores lucky-wheel activity state in static fields. SetGameData only reacts to game data with id
 * 28. It takes the wheel shop list from that message, and an absent or empty list marks the
 * activity as closed. No code here sets isActivityOpen back to true, so once closed it stays
 * closed for this process unless other code reopens it.
 */
using System.Collections.Generic;
using LitJson;
using Fish;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Random = UnityEngine.Random;

namespace Fish
{
    public class ActivityLuckyWheelModel 
    {

        public static int activityStep = 0;     //活动开启状态 
        public static bool isActivityOpen = true;   //活动是否开启

        public static long purchaseGold = 0;       //已消费金额
        public static int purchaseMultiple = 0;    //已消费炮倍
        public static int otherAddGold = 0;       //额外累积值

        public static List<List<int>> wheelInfo = new List<List<int>>();   //页和组合信息
        

        public static long totalGold = 0;

        public static int coupon = 0;

        public static List<string> shopList = new List<string>();

        public static int resultRound = 0;
        public static int resultIndex = 0;

        public static int smallReward = 0;
        public static int bigReward;


        public static void SetGameData(MsgGameData msg)
        {

            // Game data for every game id may pass through here; only id 28 carries the
            // lucky-wheel shop list.
            if (msg.gameId == 28)
            {
                // The list is assigned as is, so a null from the message becomes shopList. Readers
                // must then handle null as well as empty.
                shopList = msg.gdata.lucky_wheel_shop_info;
                if (shopList == null || shopList.Count == 0)
                {
                    isActivityOpen = false;
                }
            }

            

        }

    }


}
