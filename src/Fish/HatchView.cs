using UnityEngine;
using UnityEngine.UI;
namespace Fish
{
    public class HatchView : MonoBehaviour
    {



        void Awake()
        {
            NetSender.GetHatchStaticInfo();

        }

        private void OnEnable()
        {
            NetSender.GetHatchTotalInfo();
            Hatch.Instance.isShowWindow = false;
            // The ripeness check starts 1 s after enabling and repeats every 5 s until disabled.
            InvokeRepeating(nameof(TickGameDot), 1f, 5);
            EventCenter.Listen("hatch_total_info", OnEvtHatchTotalInfo);
        }

        private void OnDisable()
        {
            CancelInvoke(nameof(TickGameDot));
            EventCenter.Ignore("hatch_total_info", OnEvtHatchTotalInfo);
        }

        void OnEvtHatchTotalInfo(params object[] arr)
        {
            // The window's task rows show the tasks in order; a row without a task hides.
            HatchTaskItem[] rows = GetComponentsInChildren<HatchTaskItem>(true);
            for (int i = 0; i < rows.Length; i++)
            {
                rows[i].gameObject.SetActive(i < Hatch.Instance.taskInfos.Count);
                if (i < Hatch.Instance.taskInfos.Count)
                {
                    rows[i].SetTaskData(Hatch.Instance.taskInfos[i]);
                }
            }
            // One window at a time: the window's own root carries this view too.
            if(Hatch.Instance.isShowWindow && UI.canvas.Find("hatch_main") == null)
            {
                UIPopup.Load("ui_hatch", "hatch_main");
            }
        }

        /// <summary>
        /// 5秒检查成熟
        /// </summary>
        void TickGameDot()
        {
            // Skipped when the event is inactive or a notice for it is already set.
            if(!Hall.activities.Contains("egg_collect") || GameNotify.Inst.GetNotify("egg_collect"))
            {
                return;
            }

            if (Hatch.Instance.isHaveEgg())
            {
                foreach (var endTime in Hatch.Instance.matureEndTime)
                {
                    if (endTime == 0)
                        continue;
                    // endTime is in seconds and server time in milliseconds, hence the ×1000. Zero
                    // marks an empty slot. The first ripe egg triggers one refresh.
                    if(Utils.GetServerNowTime() >= endTime * 1000)
                    {
                        NetSender.GetHatchTotalInfo();
                        Hatch.Instance.isShowWindow = false;
                        break;
                    }
                }
            }
        }
    }
}
