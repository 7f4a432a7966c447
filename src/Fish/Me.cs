namespace Fish
{
    /// <summary>
    /// The local player.
    /// </summary>
    public static class Me
    {
        /// <summary>
        /// Takes the player's data from the server's user info.
        /// </summary>
        public static void SetUserInfo(MsgUserInfo msg)
        {
            userId = msg.userId;
            vipLevel = msg.vipLevel;
            vipExp = msg.vipExp;
            vipExpNext = msg.vipExpNext;
            super_vip = msg.super_vip;
            weaponId = msg.weaponId;
            laserSaleStatus = msg.laserSaleStatus;
            isInvestNewUser = msg.investNewUser;
            isFromFishGame = msg.fromFishGame;
        }

        public static long userId;
        public static int vipLevel;
        /// <summary>
        /// VIP experience, and what the next level needs.
        /// </summary>
        public static int vipExp;
        public static int vipExpNext;
        /// <summary>
        /// Above 0 for a super VIP; -1 when the server leaves it to the VIP level.
        /// </summary>
        public static int super_vip = -1;
        public static int weaponId;
        /// <summary>
        /// The fury tier: a fury shot costs the weapon's cost times (furyLevel + 1).
        /// </summary>
        public static int furyLevel;
        /// <summary>
        /// Allows selling items 3106 to 3109 that the server's sell list does not name.
        /// </summary>
        public static bool laserSaleStatus;
        /// <summary>
        /// Account flags: a new player of the investment offer, and one who came from the fishing
        /// game.
        /// </summary>
        public static bool isInvestNewUser;
        public static bool isFromFishGame;
    }
}
