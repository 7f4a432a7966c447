using UnityEngine;

namespace Fish
{
    /// <summary>
    /// A mask over a fish in its entrance (1505 holds one).
    /// </summary>
    public class FishMask : MonoBehaviour
    {
    }
}
