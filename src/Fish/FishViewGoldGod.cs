namespace Fish
{
    /// <summary>
    /// The gold god (1534): its value, which the share threshold reads.
    /// </summary>
    public class FishViewGoldGod : FishView
    {
        public int value;
    }
}
