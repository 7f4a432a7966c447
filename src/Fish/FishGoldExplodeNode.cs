using UnityEngine;

namespace Fish
{
    /// <summary>
    /// Marks a point of a fish where gold bursts out when it dies.
    /// </summary>
    public class FishGoldExplodeNode : MonoBehaviour
    {
    }
}
