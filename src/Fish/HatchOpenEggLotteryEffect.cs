using System.Collections.Generic;
using UnityEngine;

namespace Fish
{
    /// <summary>
    /// The egg-opening effect of an egg's star; when it has played, the rewards show.
    /// </summary>
    public class HatchOpenEggLotteryEffect : MonoBehaviour
    {
        private const float EffectTime = 2f;

        public Animator ani;
        private List<MsgGiftItem> items;

        public void SetData(List<MsgGiftItem> items, int star)
        {
            this.items = items;
            ani.Play("open_" + star);
            Invoke("ShowReward", EffectTime);
        }

        void ShowReward()
        {
            GameReward.Inst.ShowReward(items);
            Destroy(gameObject);
        }
    }
}
