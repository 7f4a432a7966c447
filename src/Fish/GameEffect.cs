using UnityEngine;
using DG.Tweening;

namespace Fish
{
    /// <summary>
    /// The room's shared effects: the big win, gold bursting from a fish, and shaking the fish
    /// world. It sits on the room's view (GameView).
    /// </summary>
    public class GameEffect : MonoBehaviour
    {
        public static GameEffect inst;

        void Awake()
        {
            inst = this;
        }

        /// <summary>
        /// The big-win view (effect/bigwin) shows the local player's gain; when it goes, the held
        /// gain (evtId), now of the amount shown, is released and the box claimed.
        /// </summary>
        public void BigWin(long gain, int evtId, int boxId = 0)
        {
            HandlerPlayerProperty.inst.SetPropertyEventCount(evtId, gain);
            GameEffectBigwin bigwin = Asset.LoadPrefab<GameEffectBigwin>(UI.view, "effect", "bigwin");
            bigwin.gain = gain;
            bigwin.evtId = evtId;
            bigwin.boxId = boxId;
        }

        /// <summary>
        /// Gold bursts (effect/gold_big_explode, scaled) from each of the fish's gold nodes, or
        /// from the fish itself when it has none, for 2 s.
        /// </summary>
        public void GoldBigExplode(FishView fishView, float scale = 1f)
        {
            Transform[] points = fishView.nodes != null && fishView.nodes.Length > 0
                ? System.Array.ConvertAll(fishView.nodes, node => node.transform)
                : new[] { fishView.transform };
            foreach (Transform point in points)
            {
                GameObject go = Asset.LoadPrefab(UI.view, "effect", "gold_big_explode");
                go.transform.localPosition = Position.View2UI(point.position);
                go.transform.localScale = Vector3.one * scale;
                Destroy(go, 2f);
            }
        }

        /// <summary>
        /// Shakes the fish world for the seconds, as far as strength (view units).
        /// </summary>
        public void ScreenShakeCustomize(float duration, float strength)
        {
            transform.DOShakePosition(duration, strength);
        }

        /// <summary>
        /// The short shake of a boss round's blast.
        /// </summary>
        public void ScreenShake_2()
        {
            ScreenShakeCustomize(0.5f, 0.1f);
        }
    }
}
