/*
 * Reads seat and game from "result" and copies the catched array, in order, into a list of ints.
 */
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace Fish
{
    public class MsgFireDragonClean : MsgBase
    {
        public int gameId;
        public int seatId;
        public List<int> catched = new List<int>();
        public MsgFireDragonClean(JObject obj)
        {
            JObject res = (JObject)obj.GetValue("result");
            seatId = this.Int(res, "seatId", 0);
            gameId = this.Int(res, "gameId", 0);
            // The catched array must exist; each element is cast to int, so a non-numeric element
            // throws.
            JArray catchedArray=(JArray)res.GetValue("catched");
            for(int i=0;i<catchedArray.Count;i++)
            {
                catched.Add((int)catchedArray[i]);
            }
        }
    }
}
