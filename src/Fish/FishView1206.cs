/*
 * Fish view that starts one of nine move clips part-way through so the animation matches the
 * fish's progress along its path. It also pauses an optional effect animator with the fish. Init
 * divides (elapse - enterTime) by the path's last time, with elapse from
 * Utils.GetServerTimeElapse(frozenTime). PlayAni plays the clip for that path. Die replaces the
 * base death handling.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Fish {
    public class FishView1206 : FishView {
        public Animator effectAnimator;
        public GameObject model;

        public override void Init(int fishResId, int fishId, double enterTime, double frozenTime, int pathId) {
            base.Init(fishResId, fishId, enterTime, frozenTime, pathId);
            var elapse = (float)Utils.GetServerTimeElapse(frozenTime);
            var path = Path.Get(pathId);
            // The last entry of path.times is the path's total duration, so the list must not be
            // empty.
            var pathTime = path.times[path.times.Count - 1];
            // With elapse 25, enterTime 5 and a path time of 80, the clip starts at normalized
            // time 0.25.
            float interpolation = (float)((elapse - enterTime) / pathTime);
            PlayAni(pathId, interpolation);
        }

        void PlayAni(int pathId, float interpolation) {
            // Path ids 2810 to 2818 map in order to "move_1" through "move_9". Other path ids play
            // nothing new.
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
            // The effect animator is optional and is skipped when not assigned.
            if (effectAnimator) {
                effectAnimator.speed = 0;
            }
        }

        public override void Unfreeze() {
            base.Unfreeze();
            if (effectAnimator) {
                // Unfreeze sets the effect animator back to a fixed speed of 1, not to a saved
                // speed.
                effectAnimator.speed = 1;
            }
        }

        /// <summary>
        /// BULLET and KILL play the spin-and-shrink death with the catch sound. OUTSIDE fades the
        /// target out over 2 s.
        /// </summary>
        public override void Die(int reason, int seatId = 0, List<MsgCommonItem> items = null) {
            switch (reason) {
                case FishDieBlendsReason.BULLET:
                case FishDieBlendsReason.KILL:
                    model.RunAction(GAction.Spawn(GAction.RotateBy(1f, 350f), GAction.ScaleTo(1f, 0f, 0f, 0f)));
                    DieAudioEffect(seatId);
                    break;
                case FishDieBlendsReason.OUTSIDE:
                    gameObject.RunAction(GAction.BlendTo(2, 0));
                    break;
            }
        }
    }
}
