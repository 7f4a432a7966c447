namespace Fish
{
    /// <summary>
    /// The base of the Journey to the West bosses (1526): the base flow as it is.
    /// </summary>
    public class GameEffectBossBaseXiYou : GameEffectBossBase
    {
    }
}
