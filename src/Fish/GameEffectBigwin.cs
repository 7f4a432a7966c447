using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    /// <summary>
    /// The big-win view: it shows the gain for 3 s; when it goes, the held gain (evtId) is
    /// released and the reward box (boxId) claimed.
    /// </summary>
    public class GameEffectBigwin : MonoBehaviour
    {
        public Text text;
        public long gain;
        public int evtId;
        public int boxId;

        void Start()
        {
            text.text = Utils.GetGainNumberString(gain);
            Destroy(gameObject, 3f);
        }

        void OnDestroy()
        {
            GameEffectSettleBox.GetSettleBox(boxId, evtId);
        }
    }
}
