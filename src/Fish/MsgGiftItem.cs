namespace Fish
{
    /// <summary>
    /// One reward to show. _evtId -1 (the default) lets the reward view register the balance
    /// change itself, -2 registers none, and any other value is an event already registered.
    /// </summary>
    public class MsgGiftItem
    {
        public int _id;
        public long _count;
        public int _evtId = -1;

        public MsgGiftItem(int id, long count)
        {
            _id = id;
            _count = count;
        }
    }
}
