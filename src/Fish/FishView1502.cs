using UnityEngine;

namespace Fish {
    public class FishView1502 : FishView {
        /// <summary>
        /// The move clip starts at the fraction of the path already travelled, so it stays in sync
        /// with the path position.
        /// </summary>
        public override void Init(int fishResId, int fishId, double enterTime, double frozenTime, int pathId) {
            base.Init(fishResId, fishId, enterTime, frozenTime, pathId);
            var elapse = (float)Utils.GetServerTimeElapse(frozenTime);
            var p = Path.Get(pathId);
            var t = p.times[p.times.Count - 1];
            float interpolation = (float)((elapse - enterTime) / t);
            animatorBone.Play("move", 0, interpolation);
        }
    }
}
