using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    /// <summary>
    /// A boss panel's gain: each round's gain rolls up on it over the given seconds, added to the
    /// rounds before (isAscend) or on its own.
    /// </summary>
    public class GameEffectBossPanelRoundGain : MonoBehaviour
    {
        public Text number;
        public int bossId;
        public bool isAscend = true;
        private long from;
        private long target;
        private float rollTime;
        private float timer;

        public void StartRolling(long gain, float time)
        {
            from = isAscend ? target : 0;
            target = isAscend ? target + gain : gain;
            rollTime = time;
            timer = 0;
        }

        /// <summary>
        /// Ends the roll on its total at once.
        /// </summary>
        public void _NumberTextRollingEnd()
        {
            timer = rollTime;
            number.text = Utils.GetGainNumberString(target);
        }

        void Update()
        {
            if (timer >= rollTime)
            {
                return;
            }
            timer += Time.deltaTime;
            number.text = Utils.GetGainNumberString((long)Mathf.Lerp(from, target, Mathf.Clamp01(timer / rollTime)));
        }
    }
}
