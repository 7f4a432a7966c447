/*
 * Plays the arena title animation each time the "arena_show_title" event fires while this object
 * is enabled.
 */
using UnityEngine;

namespace Fish
{
    public class ArenaGame : MonoBehaviour
    {
        public Animator ani;

        void OnEnable()
        {
            // Subscribing in OnEnable and unsubscribing in OnDisable keeps a disabled object from
            // reacting.
            EventCenter.Listen("arena_show_title", OnEvtShow);
        }

        void OnDisable()
        {
            EventCenter.Ignore("arena_show_title", OnEvtShow);
        }

        void OnEvtShow(params object[] args)
        {
            ani.Play("treasure_title_show");
        }
    }
}
