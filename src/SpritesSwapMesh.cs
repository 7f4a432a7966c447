using UnityEngine;

/// <summary>
/// Swaps the sprites a mesh shows (1537's effect names it for its members).
/// </summary>
public class SpritesSwapMesh : MonoBehaviour
{
}
