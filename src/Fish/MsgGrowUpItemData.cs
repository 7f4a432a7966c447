namespace Fish
{
    /// <summary>
    /// One reward of the growth fund: the level that unlocks it, the item, and whether it is taken.
    /// </summary>
    public class MsgGrowUpItemData
    {
        public int level;
        public int itemId;
        public int count;
        public bool rewarded;
    }
}
