// Stand-in for the Unity engine (UnityEngine): the legacy Animation component, as a player of clip names.
namespace UnityEngine
{
    // Clips are not shipped: any name counts as a clip, and a clip plays until Stop or another
    // Play (clips have no length here, so a queued clip starts only when nothing plays).
    // It draws nothing; it holds and reports which clip plays.
    public sealed class Animation : Behaviour
    {
        private string m_LastPlayed;
        private string m_LastQueued;
        private bool m_Playing;

        // Not a Unity API: the name of the clip last started by Play (null before any).
        public string lastPlayed
        {
            get { return m_LastPlayed; }
        }

        // Not a Unity API: the name of the clip last given to PlayQueued while another played.
        public string lastQueued
        {
            get { return m_LastQueued; }
        }

        public bool isPlaying
        {
            get { return m_Playing; }
        }

        // Plays the default clip: here the one last played (any earlier clip counts as the default).
        public bool Play()
        {
            m_Playing = true;
            return true;
        }

        public bool Play(string animation)
        {
            if (string.IsNullOrEmpty(animation))
            {
                return false;
            }
            m_LastPlayed = animation;
            m_LastQueued = null;
            m_Playing = true;
            return true;
        }

        // Starts at once when nothing plays; otherwise it waits after the current clip.
        public void PlayQueued(string animation)
        {
            if (!m_Playing)
            {
                Play(animation);
                return;
            }
            m_LastQueued = animation;
        }

        public bool IsPlaying(string name)
        {
            return m_Playing && name != null && name == m_LastPlayed;
        }

        public void Stop()
        {
            m_Playing = false;
            m_LastQueued = null;
        }
    }
}

namespace UnityEngine
{
    // A clip asset: not shipped, so it is only a name.
    public sealed class AnimationClip : Object
    {
    }
}
