/*
 * Boss view where KILL destroys the object and BULLET restarts the bone animator at speed 1 with
 * the death sound, without destroying anything. Other reasons do nothing. Hits flash only bone.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Fish {
    public class FishView1409 : FishView {
        public GameObject fishEff;
        public GameObject saoguang;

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
        }

        void _DieEffect() {
            animatorBone.speed = 1;
            Audio.PlayEffect("boss_crab_death", false);
        }
    }
}
