using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    /// <summary>
    /// A dropped item (the dragon's laser): it shows at a point and flies to the seat's battery.
    /// </summary>
    public class GameEffectDropLaser : MonoBehaviour
    {
        public Image icon;
        public Text count;

        /// <summary>
        /// stay: it stays where it dropped instead of flying to the seat.
        /// </summary>
        public void Play(int seatId, int itemId, int itemCount, Vector2 posUI, bool stay)
        {
            icon.sprite = Asset.LoadSprite("atlas_icon", Config.GetItemIcon(itemId));
            count.text = "x" + itemCount;
            transform.localPosition = posUI;
            if (!stay)
            {
                Vector2 battery = Position.GetBatteryPositionUI(Position.GetRelativeSeat(seatId));
                gameObject.RunAction(GAction.Sequence(GAction.DelayTime(1f), GAction.MoveTo(1f, battery).Ease(EaseType.CubicOut)));
            }
        }
    }
}
