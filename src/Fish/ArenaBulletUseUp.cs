/*
 * Removes its game object three seconds after it starts.
 */
using UnityEngine;

namespace Fish
{
    public class ArenaBulletUseUp : MonoBehaviour
    {
        void Start()
        {
            Destroy(gameObject, 3f);
        }
    }
}
