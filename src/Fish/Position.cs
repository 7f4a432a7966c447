using UnityEngine;

namespace Fish
{
    /// <summary>
    /// The room's seat layout in UI coordinates (origin at the screen's centre). Seats 0 and 1 sit
    /// at the bottom, left and right, 2 and 3 at the top, right and left; the view is turned so
    /// that the local player's seat is always at the bottom.
    /// </summary>
    public class Position
    {
        private static readonly Vector2[] cannonPositions =
        {
            new Vector2(-320f, -330f), new Vector2(320f, -330f), new Vector2(320f, 330f), new Vector2(-320f, 330f)
        };

        /// <summary>
        /// The panel with a seat's balance, beside its cannon on the outer side.
        /// </summary>
        private static readonly Vector2[] propertyPositions =
        {
            new Vector2(-520f, -330f), new Vector2(520f, -330f), new Vector2(520f, 330f), new Vector2(-520f, 330f)
        };

        public static int GetRelativeSeat(int seatId)
        {
            return Game.seatId >= 2 ? (seatId + 2) % 4 : seatId;
        }

        public static Vector2 GetCannonPositionUI(int relSeat)
        {
            return cannonPositions[relSeat];
        }

        public static Vector2 GetPropertyPositionUI(int relSeat)
        {
            return propertyPositions[relSeat];
        }
    }
}
