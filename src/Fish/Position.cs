using UnityEngine;

namespace Fish
{
    /// <summary>
    /// The room's layout and its coordinate spaces, all with the origin at the screen's centre:
    /// screen (pixels, origin bottom-left), UI (canvas units, 720 high), view (world units of the
    /// game camera, 10 high) and design (the fixed 1280 x 720 space the server uses). Seats 0 and
    /// 1 sit at the bottom, left and right, 2 and 3 at the top, right and left; the view is turned
    /// so that the local player's seat is always at the bottom, and the anchors take relative
    /// seats.
    /// </summary>
    public class Position
    {
        private const float designWidth = 1280f;
        private const float designHeight = 720f;

        public static float uiWidth;
        public static float uiHeight;
        public static float viewWidth;
        public static float viewHeight;
        public static float halfUIWidth;
        public static float halfUIHeight;
        public static float halfViewWidth;
        public static float halfViewHeight;

        static Position()
        {
            Init();
        }

        /// <summary>
        /// Sizes the spaces to the screen: UI and view keep their height and follow its aspect.
        /// </summary>
        public static void Init()
        {
            float aspect = (float)Screen.width / Screen.height;
            uiHeight = designHeight;
            uiWidth = uiHeight * aspect;
            viewHeight = 10f;
            viewWidth = viewHeight * aspect;
            halfUIWidth = uiWidth / 2;
            halfUIHeight = uiHeight / 2;
            halfViewWidth = viewWidth / 2;
            halfViewHeight = viewHeight / 2;
        }

        /// <summary>
        /// Turning the view half round swaps the bottom and top seats; the mapping is its own
        /// inverse.
        /// </summary>
        public static int GetRelativeSeat(int seatId)
        {
            return Game.seatId >= 2 ? (seatId + 2) % 4 : seatId;
        }

        public static int GetSeatIdByRelativeSeat(int relSeat)
        {
            return GetRelativeSeat(relSeat);
        }

        /// <summary>
        /// A point in from a seat's edge: inward from the screen edge, and outward from the
        /// seat's centre towards its side of the screen.
        /// </summary>
        private static Vector2 SeatOffset(int relSeat, float outward, float inward)
        {
            float side = relSeat == 0 || relSeat == 3 ? -1f : 1f;
            float up = relSeat < 2 ? 1f : -1f;
            return new Vector2(side * (uiWidth / 4 + outward), -up * (halfUIHeight - inward));
        }

        /// <summary>
        /// The seat's centre on the screen edge.
        /// </summary>
        public static Vector2 GetSeatPositionUI(int relSeat)
        {
            return SeatOffset(relSeat, 0, 0);
        }

        public static Vector2 GetSeatPositionView(int relSeat)
        {
            return UI2View(GetSeatPositionUI(relSeat));
        }

        /// <summary>
        /// The turret's base, where the cannon stands.
        /// </summary>
        public static Vector2 GetBatteryPositionUI(int relSeat)
        {
            return SeatOffset(relSeat, 0, 50);
        }

        public static Vector2 GetCannonPositionUI(int relSeat)
        {
            return GetBatteryPositionUI(relSeat);
        }

        /// <summary>
        /// The muzzle, where bullets start.
        /// </summary>
        public static Vector2 GetFirePositionUI(int relSeat)
        {
            return SeatOffset(relSeat, 0, 130);
        }

        public static Vector2 GetFirePositionView(int relSeat)
        {
            return UI2View(GetFirePositionUI(relSeat));
        }

        /// <summary>
        /// The wings, behind the cannon.
        /// </summary>
        public static Vector2 GetSwingPositionUI(int relSeat)
        {
            return SeatOffset(relSeat, 0, 30);
        }

        /// <summary>
        /// The balance panel beside the cannon.
        /// </summary>
        public static Vector2 GetPropertyPositionUI(int relSeat)
        {
            return SeatOffset(relSeat, 200, 30);
        }

        /// <summary>
        /// The panel shown at an empty seat.
        /// </summary>
        public static Vector2 GetWaittiongPanelPositionUI(int relSeat)
        {
            return SeatOffset(relSeat, 0, 150);
        }

        /// <summary>
        /// Top centre.
        /// </summary>
        public static Vector2 GetBossScorePanelPositionUI()
        {
            return new Vector2(0, halfUIHeight - 100);
        }

        public static Vector2 Screen2UI(Vector2 pt)
        {
            return new Vector2((pt.x / Screen.width - 0.5f) * uiWidth, (pt.y / Screen.height - 0.5f) * uiHeight);
        }

        public static Vector2 UI2Screen(Vector2 pt)
        {
            return new Vector2((pt.x / uiWidth + 0.5f) * Screen.width, (pt.y / uiHeight + 0.5f) * Screen.height);
        }

        public static Vector2 UI2View(Vector2 pt)
        {
            return pt * (viewHeight / uiHeight);
        }

        public static Vector2 View2UI(Vector2 pt)
        {
            return pt * (uiHeight / viewHeight);
        }

        public static Vector2 Screen2View(Vector2 pt)
        {
            return UI2View(Screen2UI(pt));
        }

        public static Vector2 View2Screen(Vector2 pt)
        {
            return UI2Screen(View2UI(pt));
        }

        public static Vector2 Design2View(Vector2 pt)
        {
            return new Vector2(pt.x * viewWidth / designWidth, pt.y * viewHeight / designHeight);
        }

        public static Vector2 View2Design(Vector2 pt)
        {
            return new Vector2(pt.x * designWidth / viewWidth, pt.y * designHeight / viewHeight);
        }

        /// <summary>
        /// A point as the local player sees it: turned half round when the player sits at the top.
        /// </summary>
        public static Vector2 ConvertPtUI(Vector2 pt)
        {
            return Game.seatId >= 2 ? -pt : pt;
        }

        public static Vector2 ConvertPtView(Vector2 pt)
        {
            return Game.seatId >= 2 ? -pt : pt;
        }

        /// <summary>
        /// A UI point as fractions of the UI's width and height from its bottom-left corner.
        /// </summary>
        public static Vector2 Value2PercentUI(Vector2 pt)
        {
            return new Vector2(pt.x / uiWidth + 0.5f, pt.y / uiHeight + 0.5f);
        }

        public static Vector2 Percent2ValueUI(float x, float y)
        {
            return new Vector2((x - 0.5f) * uiWidth, (y - 0.5f) * uiHeight);
        }

        public static bool CheckInScreenView(Vector2 pt)
        {
            return Mathf.Abs(pt.x) <= halfViewWidth && Mathf.Abs(pt.y) <= halfViewHeight;
        }

        /// <summary>
        /// Whether any part of a thing of that size around the point is in view.
        /// </summary>
        public static bool CheckInScreenView(Vector2 pt, Vector2 size)
        {
            return Mathf.Abs(pt.x) - size.x / 2 <= halfViewWidth && Mathf.Abs(pt.y) - size.y / 2 <= halfViewHeight;
        }

        /// <summary>
        /// The fish camera's view at the fish plane matches the flat view's size.
        /// </summary>
        public static bool CheckInScreenViewPerspective(Vector2 pt)
        {
            return CheckInScreenView(pt);
        }

        /// <summary>
        /// Where a ray from a point in view, along dir, meets the view's edge.
        /// </summary>
        public static Vector2 GetCollisionEdgePosView(Vector2 pt, Vector2 dir)
        {
            float t = float.MaxValue;
            if (dir.x != 0)
            {
                t = Mathf.Min(t, ((dir.x > 0 ? halfViewWidth : -halfViewWidth) - pt.x) / dir.x);
            }
            if (dir.y != 0)
            {
                t = Mathf.Min(t, ((dir.y > 0 ? halfViewHeight : -halfViewHeight) - pt.y) / dir.y);
            }
            return t == float.MaxValue ? pt : pt + dir * t;
        }
    }
}
