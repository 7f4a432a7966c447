namespace Fish
{
    /// <summary>
    /// The local player.
    /// </summary>
    public static class Me
    {
        public static long userId;
        public static int vipLevel;
        /// <summary>
        /// Above 0 for a super VIP; -1 when the server leaves it to the VIP level.
        /// </summary>
        public static int super_vip = -1;
        public static int weaponId;
        /// <summary>
        /// Allows selling items 3106 to 3109 that the server's sell list does not name.
        /// </summary>
        public static bool laserSaleStatus;
    }
}
