using UnityEngine;

namespace Fish
{
    public class FishMask : MonoBehaviour
    {
    }
}
