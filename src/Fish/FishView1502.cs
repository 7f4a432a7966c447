/*
 * Fish view whose Init starts the "move" clip at normalized time (elapse - enterTime) divided by
 * the last entry of the path's times, matching the animation to path progress.
 */
using UnityEngine;

namespace Fish {
    public class FishView1502 : FishView {
        public override void Init(int fishResId, int fishId, double enterTime, double frozenTime, int pathId) {
            base.Init(fishResId, fishId, enterTime, frozenTime, pathId);
            var elapse = (float)Utils.GetServerTimeElapse(frozenTime);
            var path = Path.Get(pathId);
            var pathTime = path.times[path.times.Count - 1];
            float interpolation = (float)((elapse - enterTime) / pathTime);
            animatorBone.Play("move", 0, interpolation);
        }
    }
}
