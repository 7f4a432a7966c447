using System.Collections.Generic;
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
        /// owner: the object the sound comes from (the sounds are not placed, so it plays the same).
        /// </summary>
        public static FmodSoundStudioEmitter PlayEffect(string name, bool loop, UnityEngine.GameObject owner)
        {
            return PlayEffect(name, loop);
        }

        private static string music;

        /// <summary>
        /// The background music: one track at a time.
        /// </summary>
        public static void PlayMusic(string name)
        {
            if (music != null)
            {
                StopEffect(music);
            }
            music = name;
            FmodSoundStudioEmitter.Play(name);
        }

        /// <summary>
        /// Starts the music again after something stopped it (a cut-scene).
        /// </summary>
        public static void ContinueMusic()
        {
            if (music != null)
            {
                SetParameterEffect(music);
            }
        }

        /// <summary>
        /// Stops every sound playing, the music too.
        /// </summary>
        public static void StopEffect()
        {
            foreach (FmodSoundStudioEmitter emitter in FmodSoundStudioEmitter.playing.ToArray())
            {
                emitter.Stop();
            }
        }

        private static string parameterEffect;

        /// <summary>
        /// Plays a looping event, such as an activity's music, unless it already plays; the one
        /// this switched to before stops: one such track at a time.
        /// </summary>
        public static void SetParameterEffect(string name)
        {
            if (parameterEffect != null && parameterEffect != name)
            {
                StopEffect(parameterEffect);
            }
            parameterEffect = name;
            if (!FmodSoundStudioEmitter.playing.Exists(e => e.eventName == name))
            {
                FmodSoundStudioEmitter.Play(name);
            }
        }

        /// <summary>
        /// A track SetParameterEffect switched to plays in place of the activity music it switched
        /// from, so a stop of a track that no longer plays as itself stops the switched-to one.
        /// </summary>
        public static void StopEffect(string name)
        {
            List<FmodSoundStudioEmitter> emitters = FmodSoundStudioEmitter.playing.FindAll(e => e.eventName == name);
            if (emitters.Count == 0 && parameterEffect != null)
            {
                emitters = FmodSoundStudioEmitter.playing.FindAll(e => e.eventName == parameterEffect);
                parameterEffect = null;
            }
            foreach (FmodSoundStudioEmitter emitter in emitters)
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
