/*
 * Runs the monopoly activity panel. On enable it subscribes to the event-center events, sets the
 * activity music and asks the server for the map and task info. On disable it removes those
 * listeners and turns the scene cameras back on. A map reply with code 0 shows the board root,
 * hides the scene cameras after a short delay, and fills the reward pool title, addition
 * percentage, level icon and dice count from MonopolyData; any other code destroys the panel.
 * Later events refresh single pieces, and manualClose decides in OnDestroy whether the anniversary
 * music is set or stopped.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Config = Fish.Config;

namespace Fish
{
    //精灵大富翁
    public class Monopoly : MonoBehaviour
    {
        //骰子道具
        private const int DiceItemId = 3564;
        //需要刷新热度信息的奖励道具
        private const int GangZhuItemId = 3588;

        //单倍池子
        public Text singlePoolText;
        //双倍池子
        public Text doublePoolText;
        //双倍池子物品图片
        public Image doublePoolItemImage;
        public Text doublePoolItemText;
        //叠加倍数
        public Text additionText;
        //道具显示
        public Text itemText;
        //标题图标（等级图标）
        public Image titleImage;
        //日常奖励宝箱状态图
        public Image dailyRewardSliderImage;
        //占图标的数值表现
        public Text dailyRewardSliderText;

        /// <summary>
        /// Loaded from MonopolyData.activityLeftSecond each time a successful map reply arrives.
        /// </summary>
        [HideInInspector]
        //剩余时间
        public float timer = 0;

        /// <summary>
        /// 大富翁底板
        /// </summary>
        public GameObject monoRoot;
        public MonopolyMap map;
        public MonopolyBoard board;

        /// <summary>
        /// If these are left unassigned in the inspector, SetCameraClose looks them up by name and
        /// keeps the references.
        /// </summary>
        public GameObject Camera_Main; //主摄像机
        public GameObject Camera_EffectBloom;
        public GameObject Camera_Effect;

        //单奖励标题
        public GameObject singleTitleReward;
        //双奖励标题
        public GameObject doubleTitleReward;

        /// <summary>
        /// The listeners are registered before the map and task requests go out, and each one has a
        /// matching Ignore in OnDisable.
        /// </summary>
        private void OnEnable()
        {
            EventCenter.Listen("evt_monopoly_map", OnEventMonopolyInitMap);//初始化地图信息
            EventCenter.Listen("evt_monopoly_addition_change", OnEventMonopolyAdditionChange);//充炮叠加倍数变化
            EventCenter.Listen("evt_monopoly_item_change", OnEventMonopolyItemChange);//骰子变化
            EventCenter.Listen("item_info_chg", OnEventItemChange);
            EventCenter.Listen("monopoly_notify_daily_reward", OnEventDailyRewardNotify);//日常任务完成
            EventCenter.Listen("monopoly_close", OnEventClose);//大富翁是否关闭入口

            EventCenter.Listen("monopoly_get_task_info", OnEvtMonopolyGetTaskInfo);//大富翁任务信息
            EventCenter.Listen("monopoly_get_task_reward", OnEvtMonopolyGetTaskReward);//大富翁任务奖励

            Audio.SetParameterEffect("activity_bgm_monopoly");
            NetSender.SendFishMsg("game", "monopoly_map");

            NetSender.MonopolyGetTaskInfo();
        }

        /// <summary>
        /// Mirrors OnEnable one for one, then turns back on every camera reference that
        /// SetCameraClose hid.
        /// </summary>
        private void OnDisable()
        {
            EventCenter.Ignore("evt_monopoly_map", OnEventMonopolyInitMap);//初始化地图信息
            EventCenter.Ignore("evt_monopoly_addition_change", OnEventMonopolyAdditionChange);//充炮叠加倍数变化
            EventCenter.Ignore("evt_monopoly_item_change", OnEventMonopolyItemChange);//骰子变化
            EventCenter.Ignore("item_info_chg", OnEventItemChange);
            EventCenter.Ignore("monopoly_notify_daily_reward", OnEventDailyRewardNotify);//日常任务完成
            EventCenter.Ignore("monopoly_close", OnEventClose);//大富翁是否关闭入口

            EventCenter.Ignore("monopoly_get_task_info", OnEvtMonopolyGetTaskInfo);//大富翁任务信息
            EventCenter.Ignore("monopoly_get_task_reward", OnEvtMonopolyGetTaskReward);//大富翁任务奖励
            SetCameraOpen();
        }

        /// <summary>
        /// manualClose is set only by OnBtnClose, which reopens the anniversary panel, so its music
        /// is set. A close event or a failed map reply destroys the panel with the flag still
        /// false, so that music is stopped.
        /// </summary>
        private void OnDestroy()
        {
            if (manualClose)
            {
                Audio.SetParameterEffect("activity_bgm_anniversary");
            }
            else
            {
                Audio.StopEffect("activity_bgm_anniversary");
            }
        }

        //关闭相机
        void SetCameraClose()
        {
            // A camera that was not assigned is looked up by name; each one there, assigned or
            // found, is hidden here and re-enabled in SetCameraOpen.
            if (Camera_Main == null)
            {
                Camera_Main = GameObject.Find("Camera_Main");
            }
            if (Camera_Main != null)
            {
                Camera_Main.SetActive(false);
            }
            if (Camera_Effect == null)
            {
                Camera_Effect = GameObject.Find("Camera_Effect");
            }
            if (Camera_Effect != null)
            {
                Camera_Effect.SetActive(false);
            }

            if (Camera_EffectBloom == null)
            {
                Camera_EffectBloom = GameObject.Find("Camera_EffectBloom");
            }
            if (Camera_EffectBloom != null)
            {
                Camera_EffectBloom.SetActive(false);
            }
        }

        //打开相机
        void SetCameraOpen()
        {
            // Only non-null references are touched, so cameras that were never assigned or found
            // are left alone.
            if (Camera_Main != null)
            {
                Camera_Main.SetActive(true);
            }
            if (Camera_Effect != null)
            {
                Camera_Effect.SetActive(true);
            }

            if (Camera_EffectBloom != null)
            {
                Camera_EffectBloom.SetActive(true);
            }
        }

        /// <summary>
        /// 初始化地图信息
        /// </summary>
        /// <param name="arr"></param>
        void OnEventMonopolyInitMap(object[] arr)
        {
            // The first argument is the map reply, and a nonzero code ends the panel without
            // showing anything.
            MsgMonopolyMap monopolyMap = (MsgMonopolyMap)arr[0];
            if (monopolyMap.code != 0)
            {
                Destroy(gameObject);
                return;
            }

            monoRoot.SetActive(true);

            // The scene cameras are hidden half a second after the map arrives rather than at
            // once; OnDisable turns back on whichever of them were assigned or found.
            Invoke("SetCameraClose", 0.5f);

            // InitTitlePool and the title lookup below read MonopolyData.missionId, so
            // MonopolyData must already hold the current mission when this event fires.
            InitTitlePool();

            HandlerAdditionText();

            //初始化标题图标
            int mission = MonopolyData.missionId;
            var config = Config.GetConfigMonopoly(mission);
            // level_title names a sprite in the atlas_monopoly atlas.
            string titleQuality = config.level_title;
            titleImage.sprite = Asset.LoadSprite("atlas_monopoly", titleQuality);

            // The dice count is read from the player's items, not from the map reply. The same
            // text is rebuilt by three other handlers.
            itemText.text = string.Format(Config.Str("string_shengyucishu"), HandlerPlayerProperty.inst.GetItemCount(DiceItemId).ToString());

            timer = MonopolyData.activityLeftSecond;
        }

        /// <summary>
        /// addition is a fraction shown as a percent. For example, 0.253 becomes 25.3 and rounds to
        /// "25%". A value of 0 hides the whole parent badge.
        /// </summary>
        void HandlerAdditionText()
        {
            additionText.text = Mathf.RoundToInt(MonopolyData.addition * 100) + "%";
            if (MonopolyData.addition == 0)
            {
                additionText.transform.parent.gameObject.SetActive(false);
            }
            else
            {
                additionText.transform.parent.gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// Does what HandlerAdditionText does, and also replays the pool amount through
        /// InitTitlePool.
        /// </summary>
        void OnEventMonopolyAdditionChange(object[] arr)
        {
            if (MonopolyData.addition != 0)
            {
                additionText.transform.parent.gameObject.SetActive(true);
            }
            else
            {
                additionText.transform.parent.gameObject.SetActive(false);
            }

            InitTitlePool();
            additionText.text = Mathf.RoundToInt(MonopolyData.addition * 100) + "%";
        }

        /// <summary>
        /// item_info_chg is not filtered by item, so the text is rebuilt from the current dice
        /// count whatever changed.
        /// </summary>
        void OnEventItemChange(params object[] arr)
        {
            itemText.text = string.Format(Config.Str("string_shengyucishu"), HandlerPlayerProperty.inst.GetItemCount(DiceItemId).ToString());
        }

        /// <summary>
        /// 日常任务完成
        /// </summary>
        /// <param name="arr"></param>
        void OnEventDailyRewardNotify(params object[] arr)
        {
            // The float cast keeps the division from being an integer division. For example, 3 of
            // 5 gives 0.6, so the text shows "60%" and the fill is 0.6.
            float result = (float)MonopolyData.dailyRewardDayUseCount / MonopolyData.dailyRewardTotalCount;
            dailyRewardSliderText.text = Mathf.RoundToInt((result * 100)) + "%";
            dailyRewardSliderImage.fillAmount = result;

            // The treasure popup opens by itself only once per panel instance, when the count is
            // full and the reward is not yet claimed.
            if (MonopolyData.dailyRewardDayUseCount == MonopolyData.dailyRewardTotalCount && !MonopolyData.alreadyGet && autoGetDailyTask)
            {
                OnBtnDailyReward();
                autoGetDailyTask = false;
            }
        }

        void OnEventClose(object[] arr)
        {
            Destroy(this.gameObject);
        }

        /// <summary>
        /// Starts true for each panel instance and is cleared after the first automatic popup.
        /// </summary>
        private bool autoGetDailyTask = true;

        /// <summary>
        /// Adds up itemCount over tasks that are done but not yet claimed. For example, tasks (5/5,
        /// unclaimed, 2), (3/5, unclaimed, 4) and (5/5, claimed, 1) turn the red dot on and show
        /// "2".
        /// </summary>
        void OnEvtMonopolyGetTaskInfo(object[] arr)
        {
            MsgMonopolyGetTaskInfo msg = (MsgMonopolyGetTaskInfo)arr[0];
            bool hasReward = false;
            int totalItemCount = 0;
            for (int i = 0; i < msg.items.Count; i++)
            {
                MsgMonopolyGetTaskInfo.Item item = msg.items[i];
                if (!item.rewarded && item.curValue >= item.maxValue)
                {
                    hasReward = true;
                    totalItemCount += item.itemCount;
                }
            }
            getDiceDot.SetActive(hasReward);
            diceCount.text = totalItemCount.ToString();
        }

        void OnEvtMonopolyGetTaskReward(object[] arr)
        {
            // A claimed task reward can change the dice count, so the remaining-uses text is
            // rebuilt.
            itemText.text = string.Format(Config.Str("string_shengyucishu"), HandlerPlayerProperty.inst.GetItemCount(DiceItemId).ToString());
        }

        //点击日常奖励
        public void OnBtnDailyReward()
        {
            // The treasure prefab is loaded as a child of this panel. OnEventDailyRewardNotify
            // also calls this method.
            Asset.LoadPrefab(transform, "ui_monopoly", "monopoly_treasure");
        }

        private void OnEventMonopolyItemChange(object[] arr)
        {
            itemText.text = string.Format(Config.Str("string_shengyucishu"), HandlerPlayerProperty.inst.GetItemCount(DiceItemId).ToString());
        }

        void OnEvtMonopolyInfo(object[] arr) { }

        /// <summary>
        /// mission_rewards is indexed by missionId - 1, so missionId counts from 1. A list with one
        /// reward uses the single title. Any other count uses entries 0 and 1, so it needs at least
        /// two.
        /// </summary>
        void InitTitlePool()
        {
            int mission = MonopolyData.missionId;
            if (MonopolyData.mission_rewards[mission - 1].Count == 1)
            {
                singleTitleReward.SetActive(true);
                doubleTitleReward.SetActive(false);

                UIRollNumber.Play(singlePoolText, MonopolyData.mission_rewards[mission - 1][0].itemCount);
            }
            else
            {
                singleTitleReward.SetActive(false);
                doubleTitleReward.SetActive(true);

                UIRollNumber.Play(doublePoolText, MonopolyData.mission_rewards[mission - 1][0].itemCount);
                MonopolyReward.GetRewardIcon(MonopolyData.mission_rewards[mission - 1][1], doublePoolItemImage, doublePoolItemText);

                Config.Item cfg = Config.GetItem(MonopolyData.mission_rewards[mission - 1][1].itemId);
                ActivityTipsPointer tip = doublePoolItemImage.gameObject.GetComponent<ActivityTipsPointer>();
                // The tooltip text is filled only when both the item config and the tooltip
                // component exist.
                if (cfg != null && tip != null)
                {
                    tip.title = Config.Str(cfg.itemName);
                    tip.desc = Config.Str(cfg.itemDesc);
                }
            }
        }

        /// <summary>
        /// Read in OnDestroy to choose between switching to and stopping the anniversary music.
        /// </summary>
        private bool manualClose = false;

        public void OnBtnClose()
        {
            // This must be set before Destroy, because OnDestroy reads it.
            manualClose = true;
            if (gameObject != null)
            {
                // Destroy takes effect at the end of the frame, so the anniversary popup below
                // still loads.
                UnityEngine.Object.Destroy(gameObject);
            }
            UIPopup.Load("ui_anniversary", "anniversary_main");
        }

        //point info
        public void OnBtnLevel()
        {
            Asset.LoadPrefab(transform, "ui_monopoly", "monopoly_level");
        }

        /// <summary>
        /// Both are refreshed by OnEvtMonopolyGetTaskInfo from the claimable task totals.
        /// </summary>
        public GameObject getDiceDot; //获取骰子红点
        public TMPro.TextMeshProUGUI diceCount; //获取骰子数量

        //获取骰子
        public void OnBtnGetDice()
        {
            Asset.LoadPrefab(transform, "ui_monopoly", "monopoly_get_dice");
        }

        /// <summary>
        /// 奖励有掌柜做判断显示
        /// </summary>
        /// <param name="rewardList"></param>
        public static void CheckRewardGangZhu(List<Fish.MonoPolyRewardItem> rewardList)
        {
            foreach (var item in rewardList)
            {
                if (item.itemId == GangZhuItemId)
                {
                    NetSender.SendBallInkoHeatProInfo(false);
                }
            }
        }
    }
}
