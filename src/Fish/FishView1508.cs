/*
 * Fish view that starts "move" at the fish's path progress and pauses a second effect animator
 * along with the fish. Freeze and Unfreeze use effectAnimator without a null check, so it must be
 * assigned. Unfreeze sets its speed back to 1 rather than to a saved speed.
 */
using UnityEngine;

namespace Fish {
    public class FishView1508 : FishView {
        public Animator effectAnimator;

        public override void Init(int fishResId, int fishId, double enterTime, double frozenTime, int pathId) {
            base.Init(fishResId, fishId, enterTime, frozenTime, pathId);
            var elapse = (float)Utils.GetServerTimeElapse(frozenTime);
            var path = Path.Get(pathId);
            var pathTime = path.times[path.times.Count - 1];
            float interpolation = (float)((elapse - enterTime) / pathTime);
            animatorBone.Play("move", 0, interpolation);
        }

        public override void Freeze() {
            base.Freeze();
            effectAnimator.speed = 0;
        }

        public override void Unfreeze() {
            base.Unfreeze();
            effectAnimator.speed = 1;
        }
    }
}
