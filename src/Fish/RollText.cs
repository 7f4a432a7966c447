using UnityEngine;
using UnityEngine.UI;
namespace Fish
{
    /// <summary>
    /// Rolls a number label toward a target. All state is static, so both channels share one timer
    /// and one range, and every instance shares them too.
    /// </summary>
    public class RollText : MonoBehaviour
    {
        static float time = 0f;
        static float rollTime = 0.5f;
        static float currentGrade;
        static float targetGrade;
        static bool rollIsEnd = true;
        static bool rollIsEnd2 = true;
        static Text text;
        static Text text2;

        public void InitRollText(float _currentGrade, float _targetGrade, Text _text, float _rollTime = 0.5f)
        {
            time = 0;
            rollTime = _rollTime;
            currentGrade = _currentGrade;
            targetGrade = _targetGrade;
            rollIsEnd = false;
            text = _text;
        }
        /// <summary>
        /// Starting this resets the same timer and values as InitRollText, so running both at once
        /// makes them affect each other.
        /// </summary>
        public void InitRollText2(float _currentGrade, float _targetGrade, Text _text, float _rollTime = 0.5f)
        {
            time = 0;
            rollTime = _rollTime;
            currentGrade = _currentGrade;
            targetGrade = _targetGrade;
            rollIsEnd2 = false;
            text2 = _text;
        }

        void Update()
        {
            RefreshRollText();
            RefreshRollText2();
        }

        void RefreshRollText()
        {
            if (rollIsEnd)
                return;

            // At the end the target is written, but the code below still runs on this frame and
            // overwrites it with the clamped interpolated value.
            if (time >= rollTime)
            {
                rollIsEnd = true;
                text.text = targetGrade.ToString();
            }

            time += Time.deltaTime;
            var lenTime = time / rollTime;
            // Lerp clamps at 1, so the value never passes targetGrade.
            var score = (long)Mathf.Lerp(currentGrade, targetGrade, lenTime);
            text.text = Utils.GetGainNumberString(score);
        }
        void RefreshRollText2()
        {
            if (rollIsEnd2)
                return;

            if (time >= rollTime)
            {
                rollIsEnd2 = true;
                text2.text = "x"+targetGrade.ToString()+"%";
            }

            time += Time.deltaTime;

            var lenTime = time / rollTime;
            var score = (long)Mathf.Lerp(currentGrade, targetGrade, lenTime);
            text2.text = "x"+Utils.GetGainNumberString(score) + "%";
        }
    }
}
