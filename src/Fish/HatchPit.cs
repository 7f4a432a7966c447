namespace Fish
{
    /// <summary>
    /// A hatch slot: locked, empty, or hatching an egg that is ripe at matureEndTime (server
    /// seconds).
    /// </summary>
    public class HatchPit
    {
        public int position;
        public bool locked;
        public int eggId;
        public long matureEndTime;
    }
}
