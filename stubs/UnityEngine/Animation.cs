// Stand-in for the Unity engine (UnityEngine): the legacy Animation component, as a player of clip names,
// and the animation clips, curves and particle systems, which draw nothing.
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

    // A clip asset: not shipped, so it is only a name.
    public sealed class AnimationClip : Object
    {
    }

    public struct Keyframe
    {
        public float time;
        public float value;

        public Keyframe(float time, float value)
        {
            this.time = time;
            this.value = value;
        }
    }

    // A curve through its keys, straight between them and flat beyond them; no keys gives 0.
    public class AnimationCurve
    {
        public Keyframe[] keys;

        public AnimationCurve(params Keyframe[] keys)
        {
            this.keys = keys ?? new Keyframe[0];
        }

        public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd)
        {
            return new AnimationCurve(new Keyframe(timeStart, valueStart), new Keyframe(timeEnd, valueEnd));
        }

        public float Evaluate(float time)
        {
            if (keys.Length == 0)
            {
                return 0f;
            }
            if (time <= keys[0].time)
            {
                return keys[0].value;
            }
            for (int i = 1; i < keys.Length; i++)
            {
                if (time <= keys[i].time)
                {
                    Keyframe a = keys[i - 1];
                    Keyframe b = keys[i];
                    return Mathf.Lerp(a.value, b.value, (time - a.time) / (b.time - a.time));
                }
            }
            return keys[keys.Length - 1].value;
        }
    }

    // A particle system: it draws nothing, so playing and pausing change nothing here.
    public class ParticleSystem : Component
    {
        public void Play()
        {
        }

        public void Pause()
        {
        }
    }
}
