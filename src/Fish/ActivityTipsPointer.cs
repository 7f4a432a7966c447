using UnityEngine;

namespace Fish
{
    /// <summary>
    /// Holds the name and description that a tip shows while its icon is pressed.
    /// </summary>
    public class ActivityTipsPointer : MonoBehaviour
    {
        public string title;
        public string desc;
    }
}
