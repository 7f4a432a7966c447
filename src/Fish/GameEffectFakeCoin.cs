using UnityEngine;

namespace Fish
{
    /// <summary>
    /// Coin showers that fly to a seat's battery: for the eye only, as the gain itself comes with
    /// its held property event. Awake coins are the awake boss's kind; a coin that does not face
    /// the player lies turned at random.
    /// </summary>
    public class GameEffectFakeCoin
    {
        private static GameEffectFakeCoin inst = new GameEffectFakeCoin();

        public static GameEffectFakeCoin Inst()
        {
            return inst;
        }

        /// <summary>
        /// Coins placed evenly on rings round the screen's centre, radius apart.
        /// </summary>
        public void PlayAveragePos(int seatId, int rings, int perRing, float radius, bool isAwake, bool isFace)
        {
            for (int ring = 1; ring <= rings; ring++)
            {
                for (int i = 0; i < perRing; i++)
                {
                    float angle = 2 * Mathf.PI * i / perRing;
                    Vector2 pos = new Vector2(Mathf.Cos(angle), Mathf.Sin(angle)) * radius * ring;
                    PlayRandomPosRingSingle(seatId, pos, 0, isAwake, isFace);
                }
            }
        }

        /// <summary>
        /// count coins rise about the boss at the screen's centre over the seconds.
        /// </summary>
        public void PlayFishPos(int seatId, float count, float time, bool isAwake = false, bool isFace = false)
        {
            for (int i = 0; i < (int)count; i++)
            {
                Vector2 pos = new Vector2(Random.Range(-200f, 200f), Random.Range(-200f, 200f));
                PlayRandomPosRingSingle(seatId, pos, Random.Range(0f, time), isAwake, isFace);
            }
        }

        /// <summary>
        /// One coin at the point (UI units) that shows after the delay and flies to the seat.
        /// </summary>
        public void PlayRandomPosRingSingle(int seatId, Vector2 posUI, float delay, bool isAwake, bool isFace)
        {
            GameObject coin = Asset.LoadPrefab(UI.view, "effect", isAwake ? "fake_coin_awake" : "fake_coin");
            coin.transform.localPosition = posUI;
            if (!isFace)
            {
                coin.transform.localEulerAngles = new Vector3(0, 0, Random.Range(0f, 360f));
            }
            coin.SetActive(false);
            Vector2 battery = Position.GetBatteryPositionUI(Position.GetRelativeSeat(seatId));
            coin.RunAction(GAction.Sequence(GAction.DelayTime(delay), GAction.Show(),
                GAction.MoveTo(1f, battery).Ease(EaseType.CubicOut), GAction.RemoveSelf()));
        }
    }
}
