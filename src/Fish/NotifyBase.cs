namespace Fish
{
    /// <summary>
    /// One notice's count (a red dot shows while it is above 0).
    /// </summary>
    public class NotifyBase
    {
        public int _count;
    }
}
