using UnityEngine;

namespace Fish
{
    /// <summary>
    /// A tab of the artifact window; its button calls Artifact.SelectItem with its index.
    /// </summary>
    public class ArtifactItem : MonoBehaviour
    {
    }
}
