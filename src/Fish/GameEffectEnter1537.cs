/*
 * Entrance variant whose own Start skips the EffectUpperRoot lookup; it loads one effect under
 * this object and destroys both after 7.66 s.
 */
using UnityEngine;

namespace Fish
{
    public class GameEffectEnter1537 : GameEffectEnter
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
            Asset.LoadPrefab(transform, "effect", "1537_huohu_chuchang_01");
            Destroy(gameObject, 7.66f);
        }
    }
}
