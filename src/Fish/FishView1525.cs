namespace Fish
{
    /// <summary>
    /// The bull king (1525): once its value reaches maxValue, its catch plays the big strike.
    /// </summary>
    public class FishView1525 : FishView
    {
        public int value;
        public int maxValue;
    }
}
