using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    /// <summary>
    /// The gain shown beside a summon ball as it flies to the seat.
    /// </summary>
    public class GameEffectCarrierBallFloatNumber : MonoBehaviour
    {
        public Text number;
        public long gain;
        public int seatId;

        void Start()
        {
            number.text = Utils.GetGainNumberString(gain);
        }
    }
}
