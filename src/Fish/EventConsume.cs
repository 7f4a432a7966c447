namespace Fish
{
    /// <summary>
    /// What a held gold gain came from (HandlerPlayerProperty), beside a boss's gold (101).
    /// </summary>
    public enum EventConsume
    {
        SkillLaserGain = 102,
        SkillNbomb = 103,
    }
}
