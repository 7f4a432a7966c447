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
