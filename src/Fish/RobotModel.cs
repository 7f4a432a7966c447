using System.Collections.Generic;

namespace Fish
{
    /// <summary>
    /// The robot seats this client plays for, whose requests it sends as the seat's own.
    /// </summary>
    public class RobotModel
    {
        public static List<int> mySeats = new List<int>();

        public static bool isMyRobot(int seatId)
        {
            return mySeats.Contains(seatId);
        }
    }
}
