namespace Fish
{
    /// <summary>
    /// One item of a server message: its id and count, and for a boss catch the gold gained.
    /// </summary>
    public class MsgCommonItem
    {
        public int itemId;
        public long itemCount;
        public long gain;

        public MsgCommonItem()
        {
        }

        public MsgCommonItem(int itemId, int itemCount)
        {
            this.itemId = itemId;
            this.itemCount = itemCount;
        }
    }
}
