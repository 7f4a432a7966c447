namespace Fish
{
    /// <summary>
    /// What the player has bought from the store.
    /// </summary>
    public class Store
    {
        public static Store inst = new Store();

        /// <summary>
        /// The one-yuan gift has been bought.
        /// </summary>
        public bool bought1Gift;
    }
}
