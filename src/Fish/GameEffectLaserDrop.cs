using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    /// <summary>
    /// The big win of the dragon (1510): the gold and the laser item won, shown for 3 s; when it
    /// goes, both held gains are released.
    /// </summary>
    public class GameEffectLaserDrop : MonoBehaviour
    {
        public Text text;
        public Image icon;
        public int seatId;
        public long gain;
        public int itemId;
        public int itemCount;
        public int goldEvtId;
        public int laserEvtId;

        void Start()
        {
            text.text = Utils.GetGainNumberString(gain);
            icon.sprite = Asset.LoadSprite("atlas_icon", Config.GetItemIcon(itemId));
            Destroy(gameObject, 3f);
        }

        void OnDestroy()
        {
            GameEffectSettleBox.GetSettleBox(0, goldEvtId);
            GameEffectSettleBox.GetSettleBox(0, laserEvtId);
        }
    }
}
