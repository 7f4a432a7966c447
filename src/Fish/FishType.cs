namespace Fish
{
    /// <summary>
    /// The kinds of fish. Config.Reset calls Init after the tables reload; the kinds hold no state
    /// of their own, so there is nothing to rebuild.
    /// </summary>
    public static class FishType
    {
        /// <summary>
        /// ct_fish's fish_type of a boss: its entrance and its catch play a boss effect.
        /// </summary>
        public const int BOSS = 5;

        public static void Init()
        {
        }
    }
}
