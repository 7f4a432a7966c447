namespace Fish
{
    /// <summary>
    /// The local player's balances and held items.
    /// </summary>
    public class HandlerPlayerProperty
    {
        public static HandlerPlayerProperty inst = new HandlerPlayerProperty();

        public long diamond;

        /// <summary>
        /// The held count of an item; an item not in the bag counts as 0.
        /// </summary>
        public int GetItemCount(int itemId)
        {
            BagItemInfo item = Bag.inst.GetItemInfoById(itemId);
            return item == null ? 0 : item.count;
        }
    }
}
