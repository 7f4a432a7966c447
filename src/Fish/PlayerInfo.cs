using System.Collections.Generic;

namespace Fish
{
    /// <summary>
    /// One seat's player in the room, kept current from the room's messages.
    /// </summary>
    public class PlayerInfo
    {
        public long userId;
        public int seatId;
        public long gold;
        /// <summary>
        /// The fish the seat's cannon is locked on, 0 for none.
        /// </summary>
        public int lockFishId;
        public bool isFury;
        /// <summary>
        /// The weapon (multiple) the seat fires, and the highest it has unlocked.
        /// </summary>
        public WeaponInfo curWeapon;
        public WeaponInfo maxWeapon;
        /// <summary>
        /// The cannon the player fires, and its level.
        /// </summary>
        public int cannonId;
        public int cannonLevel;
        /// <summary>
        /// The level of each rare gun the player owns, by cannon id ("109").
        /// </summary>
        public Dictionary<string, int> rareGunDict = new Dictionary<string, int>();
        /// <summary>
        /// The worn wing's kind id (item id + 10000), 0 for none.
        /// </summary>
        public int dressWing;
        /// <summary>
        /// In an arena match: the seat's score and the bullets it has left.
        /// </summary>
        public int score;
        public int leftBullet;

        /// <summary>
        /// The bounds of the weapon ids a player can step through.
        /// </summary>
        public class WeaponInfo
        {
            public static int minWeaponId;
            public static int maxWeaponId;

            public int weaponId;
            /// <summary>
            /// The gold a shot costs, from ct_weapon.
            /// </summary>
            public int costGold;

            public WeaponInfo(int weaponId)
            {
                this.weaponId = weaponId;
                costGold = Config.GetWeaponCost(weaponId);
            }
        }
    }
}
