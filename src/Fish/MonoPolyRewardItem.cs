namespace Fish
{
    /// <summary>
    /// One board reward: type 0 common, 1 ratio, 2 mission. evtId is the held balance change that
    /// showing the reward releases.
    /// </summary>
    public class MonoPolyRewardItem
    {
        public int type;
        public int itemId;
        public int itemCount;
        public float addition;
        public int evtId;
    }
}
