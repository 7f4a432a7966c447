using UnityEngine;

namespace Fish
{
    public class GameEffectEnter1502 : GameEffectEnter
    {
        /// <summary>
        /// Loads the entrance prefab and plays its sound, then removes it after 10 seconds. This
        /// object itself is not destroyed here.
        /// </summary>
        protected override void _BossComingEffect()
        {

            GameObject gameObject = Asset.LoadPrefab(transform, "effect", "effect_chuchang_mry01");
            if (gameObject == null)
            {
                return;
            }
            Audio.PlayEffect("boss_" + fishResId + "_enter");
            Destroy(gameObject, 10);
        }
    }
}
