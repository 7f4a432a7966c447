/*
 * Boss view with its own death and hit reactions. KILL destroys the object at once. BULLET sets
 * "state" to 1 on both the bone and dirllAni animators, plays the death sound and destroys the
 * object after 3 s. Other reasons do nothing. A hit flashes only bone and weaponSmr, replacing the
 * base renderer loop.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Fish {
    public class FishView1401 : FishView {
        public GameObject weaponSmr;
        public Animator dirllAni;

        public override void Die(int reason, int seatId = 0, List<MsgCommonItem> items = null) {
            switch (reason) {
                case FishDieBlendsReason.KILL:
                    Destroy(this.gameObject);
                    break;
                case FishDieBlendsReason.BULLET:
                    _DieEffect();
                    break;
                default:
                    break;
            }
        }

        public override void OnBulletHit() {
            if (bone != null) {
                bone.RunAction(GAction.Flash());
            }
            if (weaponSmr != null) {
                weaponSmr.RunAction(GAction.Flash());
            }
        }

        void _DieEffect() {
            animatorBone.SetInteger("state", 1);
            dirllAni.SetInteger("state", 1);
            Destroy(this.gameObject, 3);
            Audio.PlayEffect("boss_crab_death", false);
        }
    }
}
