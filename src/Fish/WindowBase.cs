using UnityEngine;

namespace Fish
{
    /// <summary>
    /// Base of the windows that UIPopup opens.
    /// </summary>
    public class WindowBase : MonoBehaviour
    {
        public void CloseWindow()
        {
            Destroy(gameObject);
        }
    }
}
