// Stand-in for the AVPro Video plug-in (RenderHeads.Media.AVProVideo): time ranges (in seconds)
// and the Helper that formats times for a timeline.
using System;
using System.Globalization;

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

        public double EndTime
        {
            get { return startTime + duration; }
        }
    }

    public class TimeRanges
    {
        private readonly TimeRange[] m_Ranges;

        public TimeRanges(params TimeRange[] ranges)
        {
            m_Ranges = ranges != null ? (TimeRange[])ranges.Clone() : new TimeRange[0];
        }

        public int Count
        {
            get { return m_Ranges.Length; }
        }

        public TimeRange this[int index]
        {
            get { return m_Ranges[index]; }
        }

        // The earliest start; 0 when there is no range.
        public double MinTime
        {
            get
            {
                double min = 0;
                for (int i = 0; i < m_Ranges.Length; i++)
                {
                    if (i == 0 || m_Ranges[i].startTime < min)
                    {
                        min = m_Ranges[i].startTime;
                    }
                }
                return min;
            }
        }

        // The latest end; 0 when there is no range.
        public double MaxTime
        {
            get
            {
                double max = 0;
                for (int i = 0; i < m_Ranges.Length; i++)
                {
                    if (i == 0 || m_Ranges[i].EndTime > max)
                    {
                        max = m_Ranges[i].EndTime;
                    }
                }
                return max;
            }
        }
    }

    public static class Helper
    {
        // The span of all seekable ranges; with none, 0..duration.
        public static TimeRange GetTimelineRange(double duration, TimeRanges seekable)
        {
            if (seekable != null && seekable.Count > 0)
            {
                double start = seekable.MinTime;
                return new TimeRange(start, seekable.MaxTime - start);
            }
            return new TimeRange(0, duration);
        }

        // "mm:ss", or "h:mm:ss" from one hour on, with ".mmm" appended if asked. Units are cut
        // off, not rounded (59.9 s is "00:59"); a negative or NaN time shows as 0.
        public static string GetTimeString(double timeSeconds, bool showMilliseconds = false)
        {
            double t = timeSeconds > 0 ? Math.Min(timeSeconds, 1e12) : 0;
            long totalMs = (long)Math.Floor(t * 1000.0 + 1e-6); // the tolerance keeps 1.001 at 1001 ms
            long totalSeconds = totalMs / 1000;
            long hours = totalSeconds / 3600;
            long minutes = totalSeconds / 60 % 60;
            long seconds = totalSeconds % 60;
            string text = hours > 0
                ? string.Format(CultureInfo.InvariantCulture, "{0}:{1:00}:{2:00}", hours, minutes, seconds)
                : string.Format(CultureInfo.InvariantCulture, "{0:00}:{1:00}", minutes, seconds);
            if (showMilliseconds)
            {
                text += string.Format(CultureInfo.InvariantCulture, ".{0:000}", totalMs % 1000);
            }
            return text;
        }
    }
}
