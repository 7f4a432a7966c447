using UnityEngine;

namespace Fish
{
    /// <summary>
    /// The effect shown where the screen is touched; inst is the one in the scene, if any.
    /// </summary>
    public class UITouchEffect : MonoBehaviour
    {
        public static UITouchEffect inst;

        void Awake()
        {
            inst = this;
        }
    }
}
