/*
 * Entrance override driven by one action sequence. The enter effect loads at once, a screen shake
 * and a second effect follow at 4.18 s, and RemoveSelf runs 4 s after that. The enter sound plays
 * at the start.
 */
using UnityEngine;

namespace Fish
{
    public class GameEffectEnter1508 : GameEffectEnter
    {
        protected override void _BossComingEffect()
        {
            gameObject.RunAction(GAction.Sequence(
            GAction.CallFunc(delegate
            {
                Asset.LoadPrefab(transform, "effect", "fish_hl_enterEffect");
            }),
            GAction.DelayTime(4.18f),
            GAction.CallFunc(delegate
            {
                GameEffect.inst.ScreenShakeCustomize(2.8f, 0.02f);
                Asset.LoadPrefab(transform, "effect", "effect_longhou_lv");
            }),
            GAction.DelayTime(4.0f),
            GAction.RemoveSelf()
            )
            );
            Audio.PlayEffect("boss_" + fishResId + "_enter");
        }
    }
}
