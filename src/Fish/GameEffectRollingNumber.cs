/*
 * Animates a Text from a start number to a target over rollTime seconds. One of the Init overloads
 * has to run first: RollingStart stays false until then, so Update does nothing. Each frame
 * RollingNumber advances the timer and shows the rounded linear interpolation; once the timer
 * reaches rollTime it marks the roll ended and can run a scale-pulse flash.
 */
using UnityEngine;
using UnityEngine.UI;
namespace Fish
{
    public class GameEffectRollingNumber : MonoBehaviour
    {
        /// <summary>
        /// 起始倍数
        /// </summary>
        [HideInInspector]
        public long preGain;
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

        /// <summary>
        /// Written every frame while rolling, so it has to be assigned before Init.
        /// </summary>
        public Text text;

        private float timer;
        private bool RollingEnd;
        private bool RollingStart;

        // Use this for initialization
        void Start()
        {

        }

        /// <summary>
        /// 开启滚动
        /// </summary>
        /// <param name="goldNum">目标数字</param>
        /// <param name="rollTime">滚动时间</param>
        /// <param name="isRollingEndFlash">滚动结束后是否闪光</param>
        public void Init(int goldNum, float rollTime, bool isRollingEndFlash)
        {
            gain = goldNum;
            this.rollTime = rollTime;
            this.isRollingEndFlash = isRollingEndFlash;
            // This overload always rolls up from 0.
            preGain = 0;
            RollingStart = true;
            RollingEnd = false;
            timer = 0;
        }
        /// <summary>
        /// 开启滚动
        /// </summary>
        /// <param name="preGain">开始数字</param>
        /// <param name="goldNum">目标数字</param>
        /// <param name="rollTime">滚动时间</param>
        /// <param name="isRollingEndFlash">滚动结束后是否闪光</param>
        public void Init(int preGain, int goldNum, float rollTime, bool isRollingEndFlash)
        {
            this.preGain = preGain;
            gain = goldNum;
            this.rollTime = rollTime;
            this.isRollingEndFlash = isRollingEndFlash;
            RollingStart = true;
            RollingEnd = false;
            timer = 0;
        }
        void RollingNumber()
        {
            if (RollingEnd) return;
            if (!RollingStart) return;

            // The end frame still falls through: Mathf.Lerp clamps t to 1, so the formatted gain
            // below replaces the plain text in the same call.
            if (timer >= rollTime)
            {
                RollingEnd = true;
                text.text = gain.ToString();
                if (isRollingEndFlash) RollingEndFlash();
            }
            timer += Time.deltaTime;
            var t = timer / rollTime;
            // Example: from 0 to 1000 over 2 seconds, at 0.5 seconds t is 0.25 and 250 is shown.
            var shown = Mathf.RoundToInt(Mathf.Lerp(preGain, gain, t));
            text.text = Utils.GetGainNumberString(shown);
        }
        void RollingEndFlash()
        {
            // Doubles the scale almost at once, then halves it over one second, so the text ends
            // at its original size.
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
