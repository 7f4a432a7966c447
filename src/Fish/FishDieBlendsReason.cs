namespace Fish
{
    /// <summary>
    /// Why a fish leaves: shot, bombed, caught by a lock, swum off the screen, or killed by a skill.
    /// </summary>
    public static class FishDieBlendsReason
    {
        public const int BULLET = 1;
        public const int GRENADE = 2;
        public const int LOCK = 3;
        public const int OUTSIDE = 4;
        public const int KILL = 5;
    }
}
