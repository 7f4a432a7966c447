namespace Fish
{
    /// <summary>
    /// The event names that release a held balance change (HandlerPlayerProperty), for C# and Lua.
    /// </summary>
    public class PropertyEvents
    {
        public static string event_add_property = "event_add_property";
        public static string event_add_property_lua = "event_add_property_lua";
    }
}
