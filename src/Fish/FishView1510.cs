/*
 * Fish view that starts its exit animation so the 5.67 s clip ends as the fish's wave time runs
 * out. Init computes exitTime as the wave time minus the time already elapsed minus the clip
 * length. Update counts time from zero and crossfades to "exit" once it reaches exitTime. The
 * isExit flag keeps the crossfade from repeating.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Fish {
    public class FishView1510 : FishView {
        float exitAnimationTime = 5.67f;
        string exitAnimationName = "exit";
        string enterAnimationName = "enter";
        bool isExit = false;
        float waveTime = 0;
        float exitTime = 0;
        public GameObject fireEffectBone;
        public GameObject hurtEffectGo;
        private float timer = 0;

        public override void Init(int fishResId, int fishId, double enterTime, double frozenTime, int pathId) {
            base.Init(fishResId, fishId, enterTime, frozenTime, pathId);
            var elapse = (float)Utils.GetServerTimeElapse(frozenTime);

            var path = Path.Get(pathId);
            waveTime = path.times[path.times.Count - 1];
            // With a wave time of 60 and 20 s already elapsed, exitTime is 60 - 20 - 5.67 = 34.33
            // s. A negative result makes the exit play on the first Update.
            exitTime = (float)(waveTime - (elapse - enterTime) - exitAnimationTime);
        }

        void Update() {
            if (isExit) {
                return;
            }
            // Time.deltaTime keeps adding while the fish is frozen, so Freeze does not delay the
            // exit.
            timer += Time.deltaTime;
            if(timer < exitTime) {
                return;
            }
            PlayExitAni();
        }

        void PlayExitAni() {
            isExit = true;
            animatorBone.CrossFade(exitAnimationName, 0.1f);
        }

        public override void Die(int reason, int seatId = 0, List<MsgCommonItem> items = null) {
            switch (reason) {
                // OUTSIDE fades the object out and BULLET plays only the catch sound. Other
                // reasons do nothing.
                case FishDieBlendsReason.OUTSIDE:
                    gameObject.RunAction(GAction.BlendTo(2, 0));
                    break;
                case FishDieBlendsReason.BULLET:
                    DieAudioEffect(seatId);
                    break;
            }
        }
    }
}
