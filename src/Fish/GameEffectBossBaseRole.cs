using UnityEngine;

namespace Fish
{
    /// <summary>
    /// A boss whose rounds a 3D model plays. When every round is won (round reaches maxRound), the
    /// last round is the extended one (_ExtendModelEffect) behind a black mask, extendRoundTime
    /// after the round before it.
    /// </summary>
    public class GameEffectBossBaseRole : GameEffectBossBase
    {
        protected GameObject blackMaskGo;

        protected override void OnModelEffectFinish()
        {
            if (roundCounter == maxRound - 1 && round == maxRound)
            {
                Invoke("PlayBlackMask", extendRoundTime);
                Invoke("_ExtendModelEffect", extendRoundTime);
                return;
            }
            base.OnModelEffectFinish();
        }

        protected virtual GameObject _ExtendModelEffect()
        {
            return null;
        }

        protected void PlayBlackMask()
        {
            blackMaskGo = Asset.LoadPrefab(transform, "effect", "boss_mask_alpha");
            blackMaskGo.transform.localPosition = new Vector3(0, 0, -100);
        }

        protected void DisPlayBlackMask()
        {
            if (blackMaskGo == null)
            {
                return;
            }
            blackMaskGo.GetComponent<Animator>().Play("boss_awake_mask_alpha_disappare");
            Destroy(blackMaskGo, 1f);
        }
    }
}
