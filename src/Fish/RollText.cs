/*
 * Counts number labels from a start value to a target over a set time. Each Init call restarts its
 * channel from zero elapsed time, even mid-roll. Update advances both channels every frame, and
 * the second channel wraps its value in x and %.
 */
using UnityEngine;
using UnityEngine.UI;
namespace Fish
{
    /// <summary>
    /// Rolls a number label toward a target. Each instance has two channels, each with its own
    /// timer and range.
    /// </summary>
    public class RollText : MonoBehaviour
    {
        float time = 0f;
        float rollTime = 0.5f;
        float currentGrade;
        float targetGrade;
        float time2 = 0f;
        float rollTime2 = 0.5f;
        float currentGrade2;
        float targetGrade2;
        bool rollIsEnd = true;
        bool rollIsEnd2 = true;
        Text text;
        Text text2;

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
        /// Same as InitRollText for the second channel, shown as a percentage.
        /// </summary>
        public void InitRollText2(float _currentGrade, float _targetGrade, Text _text, float _rollTime = 0.5f)
        {
            time2 = 0;
            rollTime2 = _rollTime;
            currentGrade2 = _currentGrade;
            targetGrade2 = _targetGrade;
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

            // At the end the raw target is written, but the lines below still run. Lerp clamps
            // progress at 1, so the text ends as the target truncated to long and formatted.
            if (time >= rollTime)
            {
                rollIsEnd = true;
                text.text = targetGrade.ToString();
            }

            time += Time.deltaTime;
            var progress = time / rollTime;
            // Rolling from 0 to 1000 over 0.5 s shows 500 at 0.25 s; a target below the start
            // rolls down.
            var score = (long)Mathf.Lerp(currentGrade, targetGrade, progress);
            text.text = Utils.GetGainNumberString(score);
        }
        void RefreshRollText2()
        {
            if (rollIsEnd2)
                return;

            if (time2 >= rollTime2)
            {
                rollIsEnd2 = true;
                // As in the first channel, the formatted line below overwrites this, so the text
                // ends as x, the formatted target, then %.
                text2.text = "x"+targetGrade2.ToString()+"%";
            }

            time2 += Time.deltaTime;

            var progress = time2 / rollTime2;
            var score = (long)Mathf.Lerp(currentGrade2, targetGrade2, progress);
            text2.text = "x"+Utils.GetGainNumberString(score) + "%";
        }
    }
}
