namespace Fish
{
    /// <summary>
    /// The item a skill's held gain is released as (HandlerPlayerProperty): gold (101), as a
    /// boss's.
    /// </summary>
    public enum EventConsume
    {
        SkillLaserGain = 101,
        SkillNbomb = 101,
    }
}
