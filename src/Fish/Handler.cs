namespace Fish
{
    /// <summary>
    /// The room's running event state: the god of wealth's level (1 to 4) and the value on his
    /// panel, for a god of wealth that appears while it runs.
    /// </summary>
    public class Handler
    {
        public static Handler inst = new Handler();

        public int goldOfWealthLevel = 1;
        public int goldOfWealthValue;
    }
}
