using System;

namespace Fish
{
    /// <summary>
    /// Asset bundle groups. The bundles ship with the program, so every group is ready at once.
    /// </summary>
    public static class Res
    {
        /// <summary>
        /// Makes the groups ready: done gets true. Returns 0 when nothing had to be downloaded.
        /// </summary>
        public static int SyncGroups(Action<float> progress, Action<bool> done, params string[] groups)
        {
            done(true);
            return 0;
        }
    }
}
