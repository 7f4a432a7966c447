namespace Fish
{
    public class PlayerInfo
    {
        /// <summary>
        /// The cannon the player fires, and its level.
        /// </summary>
        public int cannonId;
        public int cannonLevel;

        /// <summary>
        /// The bounds of the weapon ids a player can step through.
        /// </summary>
        public class WeaponInfo
        {
            public static int minWeaponId;
            public static int maxWeaponId;
        }
    }
}
