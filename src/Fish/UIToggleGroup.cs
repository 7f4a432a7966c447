using UnityEngine.UI;

namespace Fish
{
    /// <summary>
    /// A toggle group over the toggles among its children: one of them is on at a time.
    /// </summary>
    public class UIToggleGroup : ToggleGroup
    {
        /// <summary>
        /// Takes in the toggles now among its children.
        /// </summary>
        public void Refresh()
        {
            foreach (Toggle toggle in GetComponentsInChildren<Toggle>(true))
            {
                toggle.group = this;
            }
        }
    }
}
