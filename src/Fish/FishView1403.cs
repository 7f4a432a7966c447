/*
 * Boss view with its own death and hit reactions. KILL destroys the object at once. BULLET plays
 * the death clip through "state" 1, plays the sound and destroys the object after 3 s. Other
 * reasons do nothing. Hits flash only bone and weaponSmr.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Fish {
    public class FishView1403 : FishView {
        public GameObject weaponSmr;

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
            Debug.Log("hammer_DieEffect");
            animatorBone.SetInteger("state", 1);
            // Resets the speed to 1 so the death clip still plays if Freeze had set it to 0.
            animatorBone.speed = 1;
            Audio.PlayEffect("boss_crab_death", false);
            Destroy(this.gameObject, 3);
        }
    }
}
