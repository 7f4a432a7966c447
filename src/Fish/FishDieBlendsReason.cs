namespace Fish
{
    /// <summary>
    /// Why a fish leaves: shot (3, the catch), bombed, caught by a lock, swum off the screen, or
    /// killed by a skill (5).
    /// </summary>
    public static class FishDieBlendsReason
    {
        public const int LOCK = 1;
        public const int GRENADE = 2;
        public const int BULLET = 3;
        public const int OUTSIDE = 4;
        public const int KILL = 5;
    }
}
