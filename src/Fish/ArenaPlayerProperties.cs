/*
 * Per-seat arena panel showing one player's score and remaining bullets. It keeps them current
 * from events keyed by seat id and repositions itself when the screen size changes. Init must run
 * before any of these events arrive, because every handler compares against playerInfo's seat.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    public class ArenaPlayerProperties : MonoBehaviour
    {
        public Text Text_Score;
        public Text Text_Bullet;
        private PlayerInfo playerInfo;
        private int relativeSeat;
        private Vector2 panelPos;

        public int curBullet;
        public int curScore;
        void OnEnable()
        {
            EventCenter.Listen("arena_sync_score", OnEventSyncScore);
            EventCenter.Listen("arena_sync_bullet", OnEventSyncBullet);
            EventCenter.Listen("ARENA_SUB_BULLET", OnEventFireBroadcast);
            EventCenter.Listen("screen_size_changed", OnScreenSizeChanged);
        }

        void OnDisable()
        {
            EventCenter.Ignore("arena_sync_score", OnEventSyncScore);
            EventCenter.Ignore("arena_sync_bullet", OnEventSyncBullet);
            EventCenter.Ignore("ARENA_SUB_BULLET", OnEventFireBroadcast);
            EventCenter.Ignore("screen_size_changed", OnScreenSizeChanged);
        }

        public void Init(PlayerInfo _playerInfo)
        {
            playerInfo = _playerInfo;

            // The seat is turned into a relative seat once, and every later reposition reuses it.
            relativeSeat = Position.GetRelativeSeat(_playerInfo.seatId);
            OnScreenSizeChanged();

            curScore = _playerInfo.score;
            curBullet = _playerInfo.leftBullet;
            Text_Score.text = curScore.ToString();
            Text_Bullet.text = curBullet.ToString();
        }

        /// <summary>
        /// Recomputes the panel position from the stored relative seat, so it also serves as the
        /// first placement during Init.
        /// </summary>
        public void OnScreenSizeChanged(params object[] args)
        {
            panelPos = Position.GetPropertyPositionUI(relativeSeat);
            transform.localPosition = panelPos;
        }

        /// <summary>
        /// Each fire broadcast for this seat predicts one bullet spent locally, floored at zero.
        /// For example, with 1 bullet, two broadcasts leave 0, not -1. The next bullet sync then
        /// overwrites the count.
        /// </summary>
        void OnEventFireBroadcast(params object[] args)
        {
            int seatId = (int)args[0];

            if (seatId == playerInfo.seatId)
            {
                curBullet--;
                if (curBullet < 0)
                {
                    curBullet = 0;
                }
                Text_Bullet.text = curBullet.ToString();
            }
        }

        void OnEventSyncScore(params object[] args)
        {
            // Sync events carry the seat id first and the new value second.
            int seatId = (int)args[0];
            int score = (int)args[1];
            if (seatId == playerInfo.seatId)
            {
                curScore = score;
                Text_Score.text = score.ToString();
            }
        }

        void OnEventSyncBullet(params object[] args)
        {
            int seatId = (int)args[0];
            int bullet = (int)args[1];

            if (seatId == playerInfo.seatId)
            {
                curBullet = bullet;
                Text_Bullet.text = curBullet.ToString();
            }
        }
    }
}
