/*
 * Shows one hatching task row: a progress bar and count, the configured description and reward,
 * and state marks. State 3 shows the completed mark and the mask, state 1 shows the claim effect,
 * and only state 1 lets OnBtnReward send the claim.
 */
using System.Text;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    public class HatchTaskItem : MonoBehaviour
    {
        public GameObject completed;
        public Image eggIcon;
        public Text labNum;
        public Text labPro;
        public Image pro;
        public TextMeshProUGUI taskDes;
        public GameObject taskMask;
        public GameObject revEffect;
        HatchTaskInfo _info;

        public void SetTaskData(HatchTaskInfo info)
        {
            _info = info;

            // percent is out of 100, so 45 fills 0.45 of the bar. The label reads progress/total,
            // for example 3/10.
            pro.fillAmount = info.percent / 100.0f;
            labPro.text = new StringBuilder("").Append(info.progress).Append('/').Append(info.total).ToString();
            var taskConfig = Hatch.Instance.hatchTaskInfoDict[info.taskId];
            taskDes.text = taskConfig.desc;
            labNum.text = Utils.AbbrWan(taskConfig.reward_count);
            eggIcon.sprite = Asset.LoadSprite("atlas_icon", GetRewardIcon(taskConfig.reward_id));
            completed.SetActive(info.state == 3);
            taskMask.SetActive(info.state == 3);
            
            if(revEffect != null)
                revEffect.SetActive(info.state == 1);
        }

        string GetRewardIcon(int rewardId)
        {
            // Ids 101 and 102 use fixed sprite names; any other reward id asks Config for its
            // icon.
            if(rewardId == 101)
            {
                return "icon_gold4";
            }
            if (rewardId == 102)
            {
                return "icon_diamond4";
            }
            return Config.GetItemIcon(rewardId);
        }

        public void OnBtnReward()
        {
            if (_info.state != 1)
                return;
            NetSender.GetHatchTaskRewards(_info.taskId);
        }


    }
}
