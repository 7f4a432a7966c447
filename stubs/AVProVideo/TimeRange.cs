// Stand-in for the AVPro Video plug-in (RenderHeads.Media.AVProVideo): time ranges (in seconds)
// and the Helper that formats times for a timeline.
using System;
using System.Globalization;
using System.Linq;

namespace RenderHeads.Media.AVProVideo
{
    public struct TimeRange
    {
        public double startTime;
        public double duration;

        public TimeRange(double startTime, double duration)
        {
            this.startTime = startTime;
            this.duration = duration;
        }
    }

    public class TimeRanges
    {
        internal readonly TimeRange[] ranges;

        public TimeRanges(params TimeRange[] ranges)
        {
            this.ranges = ranges;
        }
    }

    public static class Helper
    {
        // The span of all seekable ranges; with none, 0..duration.
        public static TimeRange GetTimelineRange(double duration, TimeRanges seekable)
        {
            if (seekable == null || seekable.ranges.Length == 0)
            {
                return new TimeRange(0, duration);
            }
            double start = seekable.ranges.Min(r => r.startTime);
            return new TimeRange(start, seekable.ranges.Max(r => r.startTime + r.duration) - start);
        }

        // "mm:ss", or "h:mm:ss" from one hour on, with ".mmm" if asked; cut off, not rounded
        // (59.9 s is "00:59"), and a negative time shows as 0.
        public static string GetTimeString(double timeSeconds, bool showMilliseconds = false)
        {
            TimeSpan t = TimeSpan.FromMilliseconds(Math.Floor(Math.Max(timeSeconds, 0) * 1000));
            string text = t.TotalHours >= 1
                ? string.Format(CultureInfo.InvariantCulture, "{0}:{1:mm\\:ss}", (int)t.TotalHours, t)
                : t.ToString("mm\\:ss", CultureInfo.InvariantCulture);
            if (showMilliseconds)
            {
                text += string.Format(CultureInfo.InvariantCulture, ".{0:000}", t.Milliseconds);
            }
            return text;
        }
    }
}
