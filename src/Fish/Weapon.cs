using System.Collections.Generic;

namespace Fish
{
    /// <summary>
    /// The cannons the game has now (the room's open cannons).
    /// </summary>
    public class Weapon
    {
        public static List<int> allGunList = new List<int>();
    }
}
