/*
 * Entrance variant whose Start always shows the boss_coming_1601 warning with its sound, without
 * checking Game.isBossEvent. It then loads the main effect after 2.7 s through a named Invoke.
 */
using UnityEngine;
namespace Fish
{
    public class GameEffectEnter1601 : GameEffectEnter
    {
        private void OnEnable()
        {
            EventCenter.Listen("boss_cg_end", OnCGEnd);
        }

        private void OnDisable()
        {
            EventCenter.Ignore("boss_cg_end", OnCGEnd);
        }

        void OnCGEnd(params object[] arr)
        {

        }

        protected override void _BossComingEffect()
        {
            // The effect is loaded with no parent. If loading fails, this object destroys itself
            // at once; otherwise the effect and this object both last 21 s.
            GameObject go = Asset.LoadPrefab(null, "effect", "c_chuchang_qilinBOSS");
            if (go == null)
            {
                Destroy(gameObject);
                return;
            }
            Destroy(gameObject, 21);

            Destroy(go, 21);
            Audio.PlayEffect("boss_bg_1601");
        }

        void Start()
        {
            PlayEffect();
        }

        void PlayEffect()
        {
            Asset.LoadPrefab(GameObject.FindGameObjectWithTag("EffectUpperRoot").transform, "ui_boss_coming", "boss_coming_1601");
            Invoke("_BossComingEffect", 2.70f);

            Audio.PlayEffect("boss_coming_warning");
        }
    }
}
