namespace Fish
{
    /// <summary>
    /// The push notices, numbered as the server numbers them. 10012 to 10018 are the hatching
    /// notices, which share Incubate1's switch.
    /// </summary>
    public enum EPushNotificationType
    {
        SignPush = 10001,
        Incubate1 = 10012,
    }
}
