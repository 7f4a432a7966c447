/*
 * Boss view with its own death and hit reactions. KILL destroys the object at once. BULLET hides
 * the sbomb object, shows its effect object, sets the bone animator "state" to 1 and plays the
 * death sound, but does not destroy the object. Other reasons do nothing. Hits flash only bone and
 * weaponSmr.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Fish {
    public class FishView1402 : FishView
    {
        public Transform sbombTran;
        public Transform sbombEffectTran;
        public Animator sbombAni;
        public Animator sbombEffectAni;
        public GameObject weaponSmr;

        public override void Die(int reason, int seatId = 0, List<MsgCommonItem> items = null)
        {
            switch (reason)
            {
                case FishDieBlendsReason.KILL:
                    Destroy(this.gameObject);
                    break;
                case FishDieBlendsReason.BULLET:
                    // The plain object is hidden before the effect object is shown, so the two
                    // never appear together.
                    sbombTran.gameObject.SetActive(false);
                    sbombEffectTran.gameObject.SetActive(true);
                    _DieEffect();
                    break;
                default:
                    break;
            }
        }

        public override void OnBulletHit()
        {
            if (bone != null)
            {
                bone.RunAction(GAction.Flash());
            }
            if (weaponSmr != null)
            {
                weaponSmr.RunAction(GAction.Flash());
            }
        }

        void _DieEffect()
        {
            animatorBone.SetInteger("state", 1);

            Audio.PlayEffect("boss_crab_death", false);
        }
    }
}
