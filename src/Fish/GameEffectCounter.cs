using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    /// <summary>
    /// The round counter over a boss's carrier: one more for each round's blast.
    /// </summary>
    public class GameEffectCounter : MonoBehaviour
    {
        public Text number;
        private int count;

        public void NumberAdd()
        {
            count++;
            number.text = count.ToString();
        }

        /// <summary>
        /// Fades out over the seconds and goes.
        /// </summary>
        public void DisappareEffect(float time)
        {
            gameObject.RunAction(GAction.Sequence(GAction.BlendTo(time, 0), GAction.RemoveSelf()));
        }
    }
}
