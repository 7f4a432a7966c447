// Stand-in for the Unity engine (UnityEngine): the Animator, as a player of state names. It draws
// nothing; it holds and reports which state plays.
namespace UnityEngine
{
    public class Animator : Behaviour
    {
        // Not a Unity API: the state last started by Play (null before any).
        public string lastPlayed { get; private set; }

        // The playback speed, 1 by default (0 holds the animation still).
        public float speed { get; set; } = 1f;

        public void Play(string stateName)
        {
            lastPlayed = stateName;
        }
    }
}
