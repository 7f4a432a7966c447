namespace Fish
{
    /// <summary>
    /// What the local player has going in the room.
    /// </summary>
    public class GamePlay
    {
        /// <summary>
        /// The local player's fury is on.
        /// </summary>
        public bool isSkillFury;
        /// <summary>
        /// The local player's laser runs.
        /// </summary>
        public bool isSkillLaser;
    }
}
