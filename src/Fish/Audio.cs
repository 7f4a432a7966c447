using FmodSound;

namespace Fish
{
    /// <summary>
    /// Music and sound effects, played as FMOD events.
    /// </summary>
    public static class Audio
    {
        public static FmodSoundStudioEmitter PlayEffect(string name)
        {
            return FmodSoundStudioEmitter.Play(name);
        }

        /// <summary>
        /// loop marks an event that repeats until stopped; whether it repeats is the event's own
        /// setting, so both play the same way.
        /// </summary>
        public static FmodSoundStudioEmitter PlayEffect(string name, bool loop)
        {
            return PlayEffect(name);
        }

        /// <summary>
        /// Plays a looping event, such as an activity's music, unless it already plays.
        /// </summary>
        public static void SetParameterEffect(string name)
        {
            if (!FmodSoundStudioEmitter.playing.Exists(e => e.eventName == name))
            {
                FmodSoundStudioEmitter.Play(name);
            }
        }

        public static void StopEffect(string name)
        {
            foreach (FmodSoundStudioEmitter emitter in FmodSoundStudioEmitter.playing.FindAll(e => e.eventName == name))
            {
                emitter.Stop();
            }
        }

        public static void SetMusicVolume(float volume)
        {
            FmodSoundStudioEmitter.SetBusVolume("music", volume);
        }

        public static void SetEffectVolume(float volume)
        {
            FmodSoundStudioEmitter.SetBusVolume("effect", volume);
        }
    }
}
