using UnityEngine;

namespace Fish
{
    /// <summary>
    /// Base of the windows that UIPopup opens.
    /// </summary>
    public class WindowBase : MonoBehaviour
    {
        /// <summary>
        /// Where the window mounts its sub-panels.
        /// </summary>
        public Transform anchor;

        public void CloseWindow()
        {
            Destroy(gameObject);
        }
    }
}
