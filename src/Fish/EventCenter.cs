using System.Collections.Generic;

namespace Fish
{
    /// <summary>
    /// Events by name between the game's parts. Handlers run in the order they listened; Ignore
    /// removes the same delegate.
    /// </summary>
    public static class EventCenter
    {
        public delegate void Handler(params object[] args);

        private static Dictionary<string, List<Handler>> handlers = new Dictionary<string, List<Handler>>();

        public static void Listen(string name, Handler handler)
        {
            List<Handler> list;
            if (!handlers.TryGetValue(name, out list))
            {
                list = new List<Handler>();
                handlers[name] = list;
            }
            list.Add(handler);
        }

        public static void Ignore(string name, Handler handler)
        {
            List<Handler> list;
            if (handlers.TryGetValue(name, out list))
            {
                list.Remove(handler);
            }
        }

        public static void Trigger(string name, params object[] args)
        {
            List<Handler> list;
            if (!handlers.TryGetValue(name, out list))
            {
                return;
            }
            // A copy, so handlers may listen or ignore while the event runs.
            foreach (Handler handler in list.ToArray())
            {
                handler(args);
            }
        }
    }
}
