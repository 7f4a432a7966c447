using System;
using System.Collections.Generic;
using UnityEngine;

namespace Fish
{
    /// <summary>
    /// Callbacks every so many seconds of game time, a number of times (0: until removed). The
    /// boot object runs them each frame.
    /// </summary>
    public class Timers
    {
        public static Timers inst = new Timers();

        private class Timer
        {
            public float interval;
            public int left;
            public float next;
            public Action<object> callback;
        }

        private List<Timer> timers = new List<Timer>();

        public void Add(float interval, int repeat, Action<object> callback)
        {
            timers.Add(new Timer() { interval = interval, left = repeat, next = Time.time + interval, callback = callback });
        }

        /// <summary>
        /// Removes the timers of the callback.
        /// </summary>
        public void Remove(Action<object> callback)
        {
            timers.RemoveAll(t => t.callback == callback);
        }

        public void Update()
        {
            foreach (Timer timer in timers.ToArray())
            {
                if (Time.time < timer.next || !timers.Contains(timer))
                {
                    continue;
                }
                timer.next += timer.interval;
                if (timer.left > 0 && --timer.left == 0)
                {
                    timers.Remove(timer);
                }
                timer.callback(null);
            }
        }
    }
}
