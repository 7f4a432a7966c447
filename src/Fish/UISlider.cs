using System;
using UnityEngine.UI;

namespace Fish
{
    /// <summary>
    /// A slider that also tells when the finger leaves it.
    /// </summary>
    public class UISlider : Slider
    {
        public Action OnPointerUpCallback;

        public void OnPointerUp()
        {
            if (OnPointerUpCallback != null)
            {
                OnPointerUpCallback();
            }
        }
    }
}
