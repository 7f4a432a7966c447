// Stand-in for the FMOD sound plug-in (FmodSound): an emitter plays a sound event by name. It is a
// device here: nothing sounds, and the events playing are kept so that they can be read.
using System.Collections.Generic;

namespace FmodSound
{
    public class FmodSoundStudioEmitter
    {
        /// <summary>
        /// Every event started, in order, and those still playing.
        /// </summary>
        public static List<string> played = new List<string>();
        public static List<FmodSoundStudioEmitter> playing = new List<FmodSoundStudioEmitter>();

        /// <summary>
        /// The volume of each bus (music, effect), 1 when not set.
        /// </summary>
        public static Dictionary<string, float> busVolumes = new Dictionary<string, float>();

        public string eventName;

        public static void SetBusVolume(string bus, float volume)
        {
            busVolumes[bus] = volume;
        }

        public static FmodSoundStudioEmitter Play(string eventName)
        {
            FmodSoundStudioEmitter emitter = new FmodSoundStudioEmitter() { eventName = eventName };
            played.Add(eventName);
            playing.Add(emitter);
            return emitter;
        }

        public void Stop()
        {
            playing.Remove(this);
        }
    }
}
