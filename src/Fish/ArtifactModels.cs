using UnityEngine;

namespace Fish
{
    /// <summary>
    /// The artifact window's 3D models, drawn by the renderer; it holds no state of its own.
    /// </summary>
    public class ArtifactModels : MonoBehaviour
    {
    }
}
