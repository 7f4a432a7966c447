namespace Fish
{
    /// <summary>
    /// A hatch task's progress: state 1 can be claimed, 3 is done.
    /// </summary>
    public class HatchTaskInfo
    {
        public string taskId;
        public int percent;
        public int progress;
        public int total;
        public int state;
    }
}
