/*
 * Entrance override that loads its own effect under this object, plays the matching enter sound
 * and destroys the effect 10 s later.
 */
using UnityEngine;

namespace Fish
{
    public class GameEffectEnter1502 : GameEffectEnter
    {
        protected override void _BossComingEffect()
        {

            GameObject effectGo = Asset.LoadPrefab(transform, "effect", "effect_chuchang_mry01");
            if (effectGo == null)
            {
                return;
            }
            Audio.PlayEffect("boss_" + fishResId + "_enter");
            Destroy(effectGo, 10);
        }
    }
}
