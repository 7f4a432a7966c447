namespace Fish
{
    /// <summary>
    /// Auto play: firing, locking on fish and fury, each switched on by its flag. Locks and furies
    /// are used up from their counts, which start at the defaults.
    /// </summary>
    public class AutoFire
    {
        public enum AutoMode
        {
            /// <summary>
            /// Runs until stopped.
            /// </summary>
            Unlimited,
            /// <summary>
            /// Stops at leftTime (server time in ms).
            /// </summary>
            Timed,
        }

        public static AutoFire inst = new AutoFire();

        public static AutoFire Inst
        {
            get { return inst; }
        }

        public long leftTime;
        public bool isAutoFire;
        public bool isAutoLock;
        public bool isAutoFury;
        public AutoMode autoMode;
        public int defaultLock;
        public int defaultFury;
        public int autoLockNum;
        public int autoFuryNum;

        /// <summary>
        /// Switches every flag off; with resetCounts the lock and fury counts go back to the
        /// defaults.
        /// </summary>
        public void StopAutoFire(bool resetCounts = true)
        {
            isAutoFire = false;
            isAutoLock = false;
            isAutoFury = false;
            if (resetCounts)
            {
                autoLockNum = defaultLock;
                autoFuryNum = defaultFury;
            }
        }

        /// <summary>
        /// Stops timed auto play once its time is up.
        /// </summary>
        public void CheckAutoFire()
        {
            if (isAutoFire && autoMode == AutoMode.Timed && Utils.GetServerNowTime() >= leftTime)
            {
                StopAutoFire();
            }
        }
    }
}
