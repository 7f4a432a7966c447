using System.Collections.Generic;

namespace Fish
{
    /// <summary>
    /// The lobby's state: the activities open now.
    /// </summary>
    public static class Hall
    {
        public static List<string> activities = new List<string>();
        /// <summary>
        /// Cannons are the upgradeable kind, so bosses drop cannons and wings.
        /// </summary>
        public static bool is_new_cannon = true;

        /// <summary>
        /// Takes the activities the server opened.
        /// </summary>
        public static void SetActivities(MsgNewActivityUpdate msg)
        {
            foreach (string id in msg.openNewAct)
            {
                if (!activities.Contains(id))
                {
                    activities.Add(id);
                }
            }
        }
    }
}
