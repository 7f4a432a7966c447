/*
 * Rolls a Text from 0 up to a target, with the roll time scaled by where the target falls between
 * a minimum and a maximum amount. Unlike the plain rolling number there is no start flag:
 * RollingNumber runs from the first Update, and Init only sets the target, the flash flag and the
 * duration.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    public class GameEffectRollingNumberChangeTime : MonoBehaviour
    {
        /// <summary>
        /// 目标倍数
        /// </summary>
        [HideInInspector]
        public long gain;
        /// <summary>
        /// 跳动时间
        /// </summary>
        [HideInInspector]
        public float rollTime = 2f;
        /// <summary>
        /// 跳动结束后是否闪光
        /// </summary>
        [HideInInspector]
        public bool isRollingEndFlash;

        public Text text;

        private float timer;
        private bool RollingEnd;

        // Use this for initialization
        void Start()
        {

        }

        /// <summary>
        /// 开启滚动
        /// </summary>
        /// <param name="goldNum">目标数字</param>
        /// <param name="minGold">最小数字</param>
        /// <param name="maxGold">最大数字</param>
        /// <param name="minTime">最短滚动时间</param>
        /// <param name="maxTime">最长滚动时间</param>
        /// <param name="isRollingEndFlash">滚动结束后是否闪光</param>
        public void Init(int goldNum,int minGold,int maxGold,float minTime,float maxTime, bool isRollingEndFlash)
        {
            gain = goldNum;
            this.isRollingEndFlash = isRollingEndFlash;
            float percent = ((float)(goldNum - minGold) / (maxGold - minGold));
            // Linear mapping: with minGold 100, maxGold 1100, minTime 1 and maxTime 3, a goldNum
            // of 600 gives percent 0.5 and a 2-second roll. percent is not clamped, so a target
            // outside the range gives a time outside minTime to maxTime, and equal minGold and
            // maxGold make the division NaN or infinite.
            rollTime = minTime + (maxTime - minTime) * percent;
        }

        void RollingNumber()
        {
            if (RollingEnd) return;

            if (timer >= rollTime)
            {
                RollingEnd = true;
                text.text = gain.ToString();
                if (isRollingEndFlash) RollingEndFlash();
            }
            timer += Time.deltaTime;
            var t = timer / rollTime;
            // The cast truncates toward zero instead of rounding; Lerp clamps t, so the last value
            // shown is gain.
            var shown = (long)Mathf.Lerp(0,gain, t);
            text.text = Utils.GetGainNumberString(shown);
        }
        void RollingEndFlash()
        {
            text.gameObject.RunAction(
                 GAction.Sequence(
                      GAction.ScaleBy(0.01f, 2f, 2f, 1),
                      GAction.ScaleBy(1f, 0.5f, 0.5f, 1)
                 )
            );
        }
        // Update is called once per frame
        void Update()
        {
            RollingNumber();
        }
    }
}
