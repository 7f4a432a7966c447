/*
 * Centres a boss-warning image, flashes it, then destroys its own object.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    public class GameEffectBossComing : MonoBehaviour
    {
        public Image img;
        // Use this for initialization
        void Start()
        {
            // Its parent, the room's EffectUpperRoot, has its origin at the screen's centre.
            transform.localPosition = Vector2.zero;
            // Alpha dips to 0.5 and back to 1 three times at 0.2 s per fade, holds for 0.5 s,
            // fades out over 0.5 s, then destroys the whole object, about 2.2 s in total.
            img.gameObject.RunAction(GAction.Sequence(
               GAction.FadeTo(0.2f, 0.5f),
               GAction.FadeTo(0.2f, 1.0f),
               GAction.FadeTo(0.2f, 0.5f),
               GAction.FadeTo(0.2f, 1.0f),
               GAction.FadeTo(0.2f, 0.5f),
               GAction.FadeTo(0.2f, 1.0f),
               GAction.DelayTime(0.5f),
               GAction.FadeTo(0.5f, 0f),
               GAction.CallFunc(delegate
               {
                   Destroy(gameObject);
               })
               )
               );
        }
    }
}
