/*
 * Subclass of GameEffectEnter that only declares three fields and inherits all behaviour.
 */
using UnityEngine;

namespace Fish
{
    public class GameEffectEnter1505 : GameEffectEnter
    {
        FishView1505 fishView;
        FishMask fishMask;

        GameObject maskGo;
    }
}
