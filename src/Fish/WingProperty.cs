using UnityEngine;

namespace Fish
{
    /// <summary>
    /// Set on a wing prefab: how long its show animation runs before the cannon appears with it.
    /// </summary>
    public class WingProperty : MonoBehaviour
    {
        public float showTime;
    }
}
