/*
 * Entrance variant whose Start skips the EffectUpperRoot lookup and whose override is empty, so no
 * entrance effect loads.
 */
using UnityEngine;
namespace Fish
{
    public class GameEffectEnter1539 : GameEffectEnter
    {
        void Start()
        {
            OnStart();
        }

        void OnStart()
        {
            if (!Game.isBossEvent)
                _BossComingEffect();
        }

        protected override void _BossComingEffect()
        {
        }
    }
}
