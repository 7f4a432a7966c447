using System.Collections.Generic;

namespace Fish
{
    /// <summary>
    /// The dice board's state.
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
    }
}
