using UnityEngine;

public class SpritesSwapMesh : MonoBehaviour
{
}
