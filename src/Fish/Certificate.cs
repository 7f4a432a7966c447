namespace Fish
{
    /// <summary>
    /// The player's real-name certification, which paying with money needs.
    /// </summary>
    public class Certificate
    {
        public static Certificate inst = new Certificate();

        public bool isCertification;
    }
}
