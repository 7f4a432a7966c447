/*
 * Fish view that reacts only to BULLET. It plays its talk sound and sets "state" to 1. It also
 * forces the bone animator on at speed 1 so the clip plays even after Freeze. Every other reason
 * does nothing.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Fish {
    public class FishView1509 : FishView {
        public override void Die(int reason, int seatId = 0, List<MsgCommonItem> items = null) {
            if(reason == FishDieBlendsReason.BULLET) {
                Audio.PlayEffect("golden_pig_talk", false);
                animatorBone.SetInteger("state",1);
                animatorBone.speed = 1;
                animatorBone.enabled = true;
            }
        }
    }
}
