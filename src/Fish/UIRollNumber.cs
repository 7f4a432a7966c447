/*
 * Rolls a Text's number from what it shows now to a new value over RollTime seconds: Play reuses
 * or adds the component on the text and restarts it, and Update moves the number each frame until
 * it turns itself off.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    /// <summary>
    /// Rolls a text's number up or down to a new value over a second.
    /// </summary>
    public class UIRollNumber : MonoBehaviour
    {
        private const float RollTime = 1f;

        private Text text;
        private long from;
        private long to;
        private float elapsed;

        public static void Play(Text text, long value)
        {
            UIRollNumber roll = text.GetComponent<UIRollNumber>();
            if (roll == null)
            {
                roll = text.gameObject.AddComponent<UIRollNumber>();
            }
            // Text that is not a plain integer leaves from at 0, so the roll starts from zero.
            long.TryParse(text.text, out roll.from);
            roll.text = text;
            roll.to = value;
            roll.elapsed = 0;
            roll.enabled = true;
        }

        void Update()
        {
            elapsed += Time.deltaTime;
            float t = Mathf.Clamp01(elapsed / RollTime);
            text.text = ((long)(from + (to - from) * t)).ToString();
            if (t >= 1f)
            {
                enabled = false;
            }
        }
    }
}
