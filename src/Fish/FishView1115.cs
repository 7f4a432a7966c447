/*
 * Fish view that starts one of nine move clips part-way through, matched to how far the fish
 * already is along its path. Init computes the fraction as (elapse - enterTime) divided by the
 * path's last time, where elapse comes from Utils.GetServerTimeElapse(frozenTime). PlayAni then
 * plays the clip for that path. Freeze and Unfreeze only defer to the base class. Die replaces the
 * base death handling.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Fish {
    public class FishView1115 : FishView {
        public Animator effectAnimator;
        public GameObject model;

        public override void Init(int fishResId, int fishId, double enterTime, double frozenTime, int pathId) {
            base.Init(fishResId, fishId, enterTime, frozenTime, pathId);
            var elapse = (float)Utils.GetServerTimeElapse(frozenTime);
            var path = Path.Get(pathId);
            // The path's total duration is its last time entry, so path.times must not be empty.
            var pathTime = path.times[path.times.Count - 1];
            // With elapse 30, enterTime 10 and a path time of 40, the clip starts at normalized
            // time 0.5.
            float interpolation = (float)((elapse - enterTime)/ pathTime);
            PlayAni(pathId, interpolation);
        }

        void PlayAni(int pathId, float interpolation) {
            // Path ids 2810 to 2818 map in order to "move_1" through "move_9". Any other path id
            // leaves the current clip unchanged.
            switch (pathId) {
                case 2810:
                    animatorBone.Play("move_1", 0, interpolation);
                    break;
                case 2811:
                    animatorBone.Play("move_2", 0, interpolation);
                    break;
                case 2812:
                    animatorBone.Play("move_3", 0, interpolation);
                    break;
                case 2813:
                    animatorBone.Play("move_4", 0, interpolation);
                    break;
                case 2814:
                    animatorBone.Play("move_5", 0, interpolation);
                    break;
                case 2815:
                    animatorBone.Play("move_6", 0, interpolation);
                    break;
                case 2816:
                    animatorBone.Play("move_7", 0, interpolation);
                    break;
                case 2817:
                    animatorBone.Play("move_8", 0, interpolation);
                    break;
                case 2818:
                    animatorBone.Play("move_9", 0, interpolation);
                    break;
            }
        }

        public override void Freeze() {
            base.Freeze();
        }

        public override void Unfreeze() {
            base.Unfreeze();
        }

        /// <summary>
        /// BULLET and KILL spin the model 350 degrees while it shrinks to zero over 1 s, and they
        /// play the catch sound.
        /// </summary>
        public override void Die(int reason, int seatId = 0, List<MsgCommonItem> items = null) {
            switch (reason) {
                case FishDieBlendsReason.BULLET:
                case FishDieBlendsReason.KILL:
                    model.RunAction(GAction.Spawn(GAction.RotateBy(1f, 350f), GAction.ScaleTo(1f, 0f, 0f, 0f)));
                    DieAudioEffect(seatId);
                    break;
                // OUTSIDE blends the whole object out. Any other reason, such as GRENADE or LOCK,
                // does nothing here.
                case FishDieBlendsReason.OUTSIDE:
                    gameObject.RunAction(GAction.BlendTo(2, 0));
                    break;
            }
        }
    }
}
