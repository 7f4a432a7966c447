using System.Collections.Generic;

namespace Fish
{
    /// <summary>
    /// The dice board's state, taken from the map, info, move and daily-reward replies before
    /// their events fire.
    /// </summary>
    public static class MonopolyData
    {
        public static int missionId;
        /// <summary>
        /// The rewards of each mission on the board, in mission order.
        /// </summary>
        public static List<List<MonoPolyRewardItem>> mission_rewards = new List<List<MonoPolyRewardItem>>();
        /// <summary>
        /// Given once every mission is done.
        /// </summary>
        public static List<MonoPolyRewardItem> finalRewards = new List<MonoPolyRewardItem>();

        /// <summary>
        /// Seconds until the activity ends.
        /// </summary>
        public static float activityLeftSecond;
        /// <summary>
        /// The bonus on board rewards, as a fraction (0.25 = 25%).
        /// </summary>
        public static float addition;
        /// <summary>
        /// Progress towards the next dice from firing.
        /// </summary>
        public static int spinBarValue;
        public static int spinBarTotal = 1;
        public static int dailyRewardDayUseCount;
        public static int dailyRewardTotalCount = 1;
        public static bool alreadyGet;

        /// <summary>
        /// The board: its cells in row x col, the chess's cell, the last cell, the cells with a
        /// pointer and with a reward, and the transfers from a cell to another.
        /// </summary>
        public static int row;
        public static int col;
        public static int chessIndex;
        public static int finalPos;
        public static int[] pointers = new int[0];
        public static int[] rewards = new int[0];
        public static Dictionary<int, int> transfers = new Dictionary<int, int>();

        public static void SetMap(MsgMonopolyMap msg)
        {
            if (msg.code != 0)
            {
                return;
            }
            missionId = msg.missionId;
            mission_rewards = msg.mission_rewards;
            finalRewards = msg.finalRewards;
            activityLeftSecond = msg.leftSeconds;
            addition = msg.addition;
            row = msg.row;
            col = msg.col;
            chessIndex = msg.chessIndex;
            finalPos = msg.finalPos;
            pointers = msg.pointers;
            rewards = msg.rewards;
            transfers = msg.transfers;
        }

        /// <summary>
        /// Takes the spin bar and the bonus; a changed bonus is told (evt_monopoly_addition_change).
        /// </summary>
        public static void SetInfo(MsgMonopolyInfo msg)
        {
            spinBarValue = msg.spinBarValue;
            spinBarTotal = msg.spinBarTotal;
            if (msg.addition != addition)
            {
                addition = msg.addition;
                EventCenter.Trigger("evt_monopoly_addition_change");
            }
        }

        /// <summary>
        /// The chess stops on the move's last cell.
        /// </summary>
        public static void SetMove(MsgMonopolyMove msg)
        {
            if (msg.code == 0 && msg.move_list.Length > 0)
            {
                chessIndex = msg.move_list[msg.move_list.Length - 1];
            }
        }

        public static void SetDailyReward(MsgMonopolyNotifyDailyReward msg)
        {
            dailyRewardTotalCount = msg.totalCount;
            dailyRewardDayUseCount = msg.dayUseCount;
            alreadyGet = msg.recvFlag;
        }
    }
}
