namespace Fish
{
    /// <summary>
    /// Voice lines that play once a session.
    /// </summary>
    public class GameSound
    {
        public static GameSound inst = new GameSound();

        public bool playGiftSound;
        public bool playFirstChargeSound;
    }
}
