namespace Fish
{
    /// <summary>
    /// The kinds of fish. Config.Reset calls Init after the tables reload; the kinds hold no state
    /// of their own, so there is nothing to rebuild.
    /// </summary>
    public static class FishType
    {
        public static void Init()
        {
        }
    }
}
