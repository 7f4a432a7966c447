using System;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Fish
{
    /// <summary>
    /// A slider that also tells when the finger leaves it.
    /// </summary>
    public class UISlider : Slider
    {
        public Action OnPointerUpCallback;

        public override void OnPointerUp(PointerEventData eventData)
        {
            base.OnPointerUp(eventData);
            if (OnPointerUpCallback != null)
            {
                OnPointerUpCallback();
            }
        }
    }
}
