namespace Fish
{
    /// <summary>
    /// The artifact bonus shown beside a reward: the artifact's item id and its percent.
    /// </summary>
    public class MsgArtifactAddition
    {
        public int itemId;
        public int ratio;
    }
}
