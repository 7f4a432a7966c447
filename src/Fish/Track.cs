namespace Fish
{
    /// <summary>
    /// The fish group tracks. Config.Reset calls Init after the tables reload; no track data is
    /// read by the client yet, so there is nothing to rebuild.
    /// </summary>
    public static class Track
    {
        public static void Init()
        {
        }
    }
}
