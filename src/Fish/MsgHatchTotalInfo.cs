/*
 * Reads the player's pits and hatching tasks in the server's order and adds a whole-number
 * completion percent to each task.
 */
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace Fish
{
    /// <summary>
    /// The player's hatching: {"result": {"pits": [{"position", "locked", "eggId",
    /// "mature_end_time"}], "tasks": [{"taskId", "progress", "total", "state"}], "show_window"}}.
    /// </summary>
    public class MsgHatchTotalInfo : MsgBase
    {
        public List<HatchPit> pits = new List<HatchPit>();
        public List<HatchTaskInfo> tasks = new List<HatchTaskInfo>();
        public bool showWindow;

        public MsgHatchTotalInfo(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            foreach (JObject pit in (JArray)result["pits"])
            {
                // mature_end_time goes through Long, so the end time is kept as a 64-bit value.
                pits.Add(new HatchPit() { position = Int(pit, "position"), locked = Bool(pit, "locked"), eggId = Int(pit, "eggId"), matureEndTime = Long(pit, "mature_end_time") });
            }
            foreach (JObject task in (JArray)result["tasks"])
            {
                HatchTaskInfo info = new HatchTaskInfo() { taskId = String(task, "taskId"), progress = Int(task, "progress"), total = Int(task, "total"), state = Int(task, "state") };
                // Integer division truncates: progress 2 of total 3 gives 200 / 3 = 66. A total of
                // 0 or below gives 0 instead of dividing by zero. Progress above total goes over
                // 100, so 5 of 4 gives 125.
                info.percent = info.total > 0 ? info.progress * 100 / info.total : 0;
                tasks.Add(info);
            }
            showWindow = Bool(result, "show_window");
        }
    }
}
