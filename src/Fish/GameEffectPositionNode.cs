/*
 * Declares an empty component with no fields or methods of its own.
 */
using UnityEngine;

namespace Fish
{
    public class GameEffectPositionNode : MonoBehaviour
    {
    }
}
