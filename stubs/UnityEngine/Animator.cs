// Stand-in for the Unity engine (UnityEngine): the Animator, as a player of state names. It draws
// nothing; it holds and reports which state plays.
namespace UnityEngine
{
    public class Animator : Behaviour
    {
        // Not a Unity API: the state last started by Play (null before any).
        public string lastPlayed { get; private set; }

        public void Play(string stateName)
        {
            lastPlayed = stateName;
        }
    }
}
