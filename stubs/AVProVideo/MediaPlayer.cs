// Stand-in for the AVPro Video plug-in (RenderHeads.Media.AVProVideo): the MediaPlayer component.
// A device without a picture: it opens a media file, plays, pauses, seeks and keeps the time,
// and decodes nothing. The duration comes from the file's MP4/QuickTime header.
using UnityEngine;

namespace RenderHeads.Media.AVProVideo
{
    public enum MediaPathType
    {
        AbsolutePathOrURL,
    }

    public interface IMediaControl
    {
        void Play();
        void Pause();
        bool IsPlaying();
        void Seek(double time);
        void SetLooping(bool looping);
        double GetCurrentTime();
        TimeRanges GetSeekableTimes();
    }

    public interface IMediaInfo
    {
        double GetDuration();
    }

    public class MediaPlayer : MonoBehaviour
    {
        // Readonly: Instantiate does not copy it, so a copy starts with nothing open (the
        // playback state is not serialized in Unity either).
        private readonly Playback m_Playback = new Playback();

        // Never null here, also with nothing open (duration 0, time 0, not playing).
        public IMediaControl Control
        {
            get { return m_Playback; }
        }

        public IMediaInfo Info
        {
            get { return m_Playback; }
        }

        // Closes what is open first. False when the file is missing or has no readable duration
        // (then nothing is open); otherwise it is open at time 0 and plays if autoPlay.
        public bool OpenMedia(MediaPathType pathType, string path, bool autoPlay = true)
        {
            CloseMedia();
            double duration;
            if (!Mp4Header.TryReadDuration(path, out duration))
            {
                return false;
            }
            m_Playback.Open(duration);
            if (autoPlay)
            {
                m_Playback.Play();
            }
            return true;
        }

        public void Play()
        {
            m_Playback.Play();
        }

        // Looping is a setting of the player: it stays as it is.
        public void CloseMedia()
        {
            m_Playback.Close();
        }

        // Game time: Time.deltaTime per frame, so Time.timeScale scales playback too.
        private void Update()
        {
            m_Playback.Advance(Time.deltaTime);
        }

        private sealed class Playback : IMediaControl, IMediaInfo
        {
            private bool m_Open;
            private bool m_Playing;
            private bool m_Looping;
            private double m_Time;
            private double m_Duration;
            private double m_SeekTo = -1;

            public void Open(double duration)
            {
                m_Open = true;
                m_Playing = false;
                m_Time = 0;
                m_SeekTo = -1;
                m_Duration = duration;
            }

            public void Close()
            {
                m_Open = false;
                m_Playing = false;
                m_Time = 0;
                m_SeekTo = -1;
                m_Duration = 0;
            }

            // Nothing open: no effect. At the end of a clip that does not loop, it starts over.
            public void Play()
            {
                if (!m_Open)
                {
                    return;
                }
                if (!m_Looping && m_Time >= m_Duration)
                {
                    m_Time = 0;
                }
                m_Playing = true;
            }

            public void Pause()
            {
                m_Playing = false;
            }

            public bool IsPlaying()
            {
                return m_Playing;
            }

            // Clamped to 0..duration; nothing open: no effect. As a real player's, the seek lands
            // in the next frame: until then the current time is the old one.
            public void Seek(double time)
            {
                if (!m_Open)
                {
                    return;
                }
                m_SeekTo = time < 0 ? 0 : (time > m_Duration ? m_Duration : time);
            }

            public void SetLooping(bool looping)
            {
                m_Looping = looping;
            }

            public double GetCurrentTime()
            {
                return m_Time;
            }

            // The whole clip, 0..duration; nothing open: no range.
            public TimeRanges GetSeekableTimes()
            {
                return m_Open ? new TimeRanges(new TimeRange(0, m_Duration)) : new TimeRanges();
            }

            public double GetDuration()
            {
                return m_Duration;
            }

            // Reaching the end: back to 0 when looping, else it stays at the end and stops.
            public void Advance(double seconds)
            {
                if (m_SeekTo >= 0)
                {
                    m_Time = m_SeekTo;
                    m_SeekTo = -1;
                    return;
                }
                if (!m_Playing)
                {
                    return;
                }
                m_Time += seconds;
                if (m_Time >= m_Duration)
                {
                    if (m_Looping)
                    {
                        m_Time = 0;
                    }
                    else
                    {
                        m_Time = m_Duration;
                        m_Playing = false;
                    }
                }
            }
        }
    }
}
