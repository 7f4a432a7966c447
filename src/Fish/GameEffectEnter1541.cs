/*
 * Entrance variant whose own Start skips the EffectUpperRoot lookup; it loads one effect under
 * this object and destroys it, and this object, after 10 s.
 */
using UnityEngine;

namespace Fish
{
    public class GameEffectEnter1541 : GameEffectEnter
    {
        void Start()
        {
            OnStart();
        }

        void OnStart()
        {
            if (!Game.isBossEvent)
                _BossComingEffect();
        }

        protected override void _BossComingEffect()
        {
            Destroy(Asset.LoadPrefab(transform, "effect", "binglong_chuchang"), 10);
            Destroy(gameObject, 10);
        }
    }
}
