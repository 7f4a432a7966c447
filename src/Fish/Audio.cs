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
    }
}
