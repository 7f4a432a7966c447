using UnityEngine;

namespace Fish
{
    /// <summary>
    /// Marks a 3D node shown in the UI, so the renderer draws its meshes in the UI's order. It
    /// holds no state of its own.
    /// </summary>
    public class SortingNode : MonoBehaviour
    {
    }
}
