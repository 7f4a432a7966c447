/*
 * Fish view whose Init starts the "Walk" clip at normalized time (elapse - enterTime) divided by
 * the path's last time, so the walk matches the fish's progress along its path.
 */
using UnityEngine;

namespace Fish {
    public class FishView1501 : FishView {
        public override void Init(int fishResId, int fishId, double enterTime, double frozenTime, int pathId) {
            base.Init(fishResId, fishId, enterTime, frozenTime, pathId);
            var elapse = (float)Utils.GetServerTimeElapse(frozenTime);
            var path = Path.Get(pathId);
            var pathTime = path.times[path.times.Count - 1];
            float interpolation = (float)((elapse - enterTime) / pathTime);
            animatorBone.Play("Walk",0,interpolation);
        }
    }
}
