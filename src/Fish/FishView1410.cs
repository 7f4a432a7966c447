/*
 * Fish view whose Die destroys the object at once for both KILL and BULLET, with no effect or
 * sound. Every other reason leaves it alive.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Fish {
    public class FishView1410 : FishView {
        public GameObject FishPlateGo;

        public override void Die(int reason, int seatId = 0, List<MsgCommonItem> items = null) {
            switch (reason) {
                case FishDieBlendsReason.KILL:
                    Destroy(this.gameObject);
                    break;
                case FishDieBlendsReason.BULLET:
                    Destroy(this.gameObject);
                    break;
            }
        }

        void _DieEffect() {
            animatorBone.SetInteger("state", 1);
            Destroy(this.gameObject, 3);
        }
    }
}
