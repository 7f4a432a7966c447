/*
 * Drives the Monopoly activity screens: a dock that shows spin-bar progress and launches the
 * popup, reward and task panels, a flying-item drop effect, a level list, a lobby button, and a
 * board map built on a snaking grid. Most state lives in the static MonopolyData, and updates
 * arrive as EventCenter string events. Components listen in Start or OnEnable and stop in
 * OnDestroy or OnDisable. Flying items reach whichever dock is alive through static delegate
 * hooks. The dock and the lobby button each subtract frame time from the shared
 * MonopolyData.activityLeftSecond while they run.
 */
using DG.Tweening;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    /// <summary>
    /// Dock widget that keeps the spin bar, percent text and item 3564 count in step with
    /// MonopolyData, spawns drop effects for fish that carry items, and raises the activity-over
    /// event once the shared countdown runs out.
    /// </summary>
    public class MonopolyDock : MonoBehaviour
    {
        /// <summary>
        /// Filled image whose fillAmount is the spin-bar ratio; the percent text is derived from
        /// it.
        /// </summary>
        public Image slider;
        public Text leftSpin;
        public Text percent;
        public GameObject compass;

        /// <summary>
        /// Static landing hook that MonopolyItem calls only when MonopolyAnniversaryDock.itemDrop
        /// is null.
        /// </summary>
        public static monopolyItemDrop itemDrop;
        /// <summary>
        /// Effect object that SetOnPositionEffect restarts on each landing.
        /// </summary>
        public GameObject DropEffect;
        public delegate void monopolyItemDrop();

        /// <summary>
        /// Set once the countdown passes its threshold, so this dock fires the over event and the
        /// new_activity request only once.
        /// </summary>
        bool isActivityOver;
        void Start()
        {
            // Called with null so the bar and texts are filled from current MonopolyData before
            // any event arrives; the null check in the handler stops it right after that refresh.
            OnEvtMonopolyInfo(null);
            EventCenter.Listen("evt_monopoly_info", OnEvtMonopolyInfo);
            EventCenter.Listen("evt_monopoly_item_change", OnEvtMonopolyItemChange);
            EventCenter.Listen("item_info_chg", OnEventItemChange);
            // These are the static hooks that flying items call when they land
            // (MonopolyAnniversaryDock.itemDrop first). The last dock started owns them until it
            // is destroyed.
            itemDrop = SetOnPositionEffect;
            MonopolyAnniversaryDock.itemDrop = SetOnPositionEffect;
            NetSender.SendFishMsg("game", "monopoly_map");
        }

        void OnDestroy()
        {
            EventCenter.Ignore("evt_monopoly_info", OnEvtMonopolyInfo);
            EventCenter.Ignore("evt_monopoly_item_change", OnEvtMonopolyItemChange);
            EventCenter.Ignore("evt_monopoly_item_change", OnEvtMonopolyItemChange);
            EventCenter.Ignore("item_info_chg", OnEventItemChange);
            // Neither hook is left on a destroyed dock.
            if (itemDrop == SetOnPositionEffect)
            {
                itemDrop = null;
            }
            if (MonopolyAnniversaryDock.itemDrop == SetOnPositionEffect)
            {
                MonopolyAnniversaryDock.itemDrop = null;
            }
        }

        /// <summary>
        /// Refreshes the bar, then for a message whose fishId is positive starts a drop effect.
        /// Example: spinBarValue 30 and spinBarTotal 120 give fillAmount 0.25 and text "25%". Only
        /// the text is clamped to 0..100; fillAmount keeps the raw ratio.
        /// </summary>
        void OnEvtMonopolyInfo(object[] arr)
        {
            slider.fillAmount = (float)MonopolyData.spinBarValue / MonopolyData.spinBarTotal;
            leftSpin.text = HandlerPlayerProperty.inst.GetItemCount(3564).ToString();
            percent.text = Mathf.Clamp((int)(slider.fillAmount * 100), 0, 100) + "%";

            if (arr == null || arr.Length == 0)
            {
                return;
            }

            var msg = (MsgMonopolyInfo)arr[0];

            // A registered property event id is handed to the MonopolyItem, which fires it after
            // its last item lands, so the item count is credited only after the animation ends.
            // The item is parented to UI.view and flies toward this dock's parent.
            if (msg.fishId > 0)
            {
                int evtId = HandlerPlayerProperty.inst.RegisterPropertyEvent(30, msg.drop_count, 3564);

                var itemObj = Asset.LoadPrefab<MonopolyItem>(UI.view, "ui_monopoly", "monopoly_item");
                itemObj.Init(evtId, transform.parent, msg.drop_count, msg.fishId);
            }
        }
        /// <summary>
        /// Same refresh as the info handler, run on item_info_chg with no drop handling.
        /// </summary>
        void OnEventItemChange(params object[] arr)
        {
            slider.fillAmount = (float)MonopolyData.spinBarValue / MonopolyData.spinBarTotal;
            leftSpin.text = HandlerPlayerProperty.inst.GetItemCount(3564).ToString();
            percent.text = Mathf.Clamp((int)(slider.fillAmount * 100), 0, 100) + "%";
        }

        /// <summary>
        /// Same refresh again, for evt_monopoly_item_change.
        /// </summary>
        void OnEvtMonopolyItemChange(object[] arr)
        {
            slider.fillAmount = (float)MonopolyData.spinBarValue / MonopolyData.spinBarTotal;
            leftSpin.text = HandlerPlayerProperty.inst.GetItemCount(3564).ToString();
            percent.text = Mathf.Clamp((int)(slider.fillAmount * 100), 0, 100) + "%";
        }

        /// <summary>
        /// Reports the BI id through ReportBiJustOnce and opens the Monopoly popup.
        /// </summary>
        public void OnBtnMonopoly()
        {
            BI.Inst.ReportBiJustOnce(120212);
            UIPopup.Load("ui_monopoly", "monopoly");
        }

        /// <summary>
        /// Turning the object off before on makes an effect that is already active start over
        /// instead of being ignored.
        /// </summary>
        void SetOnPositionEffect()
        {
            DropEffect.SetActive(false);
            DropEffect.SetActive(true);
        }

        /// <summary>
        /// Counts the shared countdown down by frame time. The threshold is -1 rather than 0, so
        /// the over event fires about one second after zero. Example: at 0.5 left with 0.5-second
        /// frames, the value goes 0, -0.5, -1.0, and only the last frame fires.
        /// </summary>
        void Update()
        {
            if (isActivityOver) return;

            MonopolyData.activityLeftSecond -= Time.deltaTime;
            if (MonopolyData.activityLeftSecond <= -1f)
            {
                isActivityOver = true;
                EventCenter.Trigger("monopoly_activity_over");
                // Asks the server for the next activity once this dock sees the end.
                NetSender.SendFishMsg("game", "new_activity");
            }
        }
    }

    /// <summary>
    /// Reward panel for one or two rewards. It picks a big or small title, shows the counts, and
    /// fires each reward's property event so the counts are credited when the panel opens.
    /// </summary>
    public class MonopolyFinalReward : MonoBehaviour
    {
        public GameObject ongGo, twoGo;
        public Text oneText, twoText;
        public Text twoIconText;
        public Image twoIcon;
            
        public GameObject bigTitle, smallTitle;

        public GameObject infoGo, infoCloseBtn;
        public Text info_title_text, info_content_text;

        private GameCorsairData data = GameCorsairData.inst;

        List<MonoPolyRewardItem> _items;
        public void OnClickClose()
        {
            Audio.PlayEffect("window_hide");
            Destroy(gameObject);
        }

        void Start()
        {

        }


        /// <summary>
        /// isFinal picks the big title, otherwise the small one; the items are then laid out by
        /// InitItem.
        /// </summary>
        public void Init(bool isFinal, List<MonoPolyRewardItem> items)
        {
            if (isFinal)
            {
                bigTitle.SetActive(true);
                smallTitle.SetActive(false);

            }
            else
            {
                bigTitle.SetActive(false);
                smallTitle.SetActive(true);
            }
            InitItem(items);
        }

        /// <summary>
        /// Plays the reward sound, then chooses a layout by count. A list of one or two fires each
        /// entry's evtId. Any other count plays the sound but activates no layout and fires no
        /// events.
        /// </summary>
        void InitItem(List<MonoPolyRewardItem> items)
        {
            Audio.PlayEffect("reward");
            if (items.Count == 1)
            {
                ongGo.SetActive(true);
                twoGo.SetActive(false);
                oneText.text = Utils.GetGainNumberString(items[0].itemCount);
                EventCenter.Trigger(PropertyEvents.event_add_property, items[0].evtId);
            }
            else if (items.Count == 2)
            {
                ongGo.SetActive(false);
                twoGo.SetActive(true);
                twoText.text = Utils.GetGainNumberString(items[0].itemCount);
                EventCenter.Trigger(PropertyEvents.event_add_property, items[0].evtId);
                var item = items[1];
                EventCenter.Trigger(PropertyEvents.event_add_property, items[1].evtId);
                GetRewardIcon(item, twoIcon, twoIconText);
            }


        }

        /// <summary>
        /// Chooses a sprite and "x&lt;count&gt;" label for an item id. Five ids map to fixed
        /// sprites, others use their config icon, and ids without config fall back to the coin
        /// sprite with an empty label. A null sprite from any branch also falls back to coin. The
        /// info panel texts are filled from config only when config exists, otherwise they keep
        /// their earlier content.
        /// </summary>
        public void GetRewardIcon(MonoPolyRewardItem itm, Image icon, Text text)
        {
            if (itm.itemId == 101)
            {
                icon.sprite = Asset.LoadSprite("atlas_game_corsair","haidao_coin");
                text.text ="x" + Utils.GetGainNumberString(itm.itemCount);
            }
            else if (itm.itemId == 102)
            {
                icon.sprite = Asset.LoadSprite("atlas_icon", "icon_diamond4");
                text.text = "x" + Utils.GetGainNumberString(itm.itemCount);
            }
            else if (itm.itemId == 103)
            {
                icon.sprite = Asset.LoadSprite("atlas_icon", "icon_medal");
                text.text = "x" + Utils.GetGainNumberString(itm.itemCount);
            }
            else if (itm.itemId == 3104)
            {
                icon.sprite = Asset.LoadSprite("atlas_icon", "icon_fury_none");
                text.text = "x" + Utils.GetGainNumberString(itm.itemCount);
            }
            else if (itm.itemId == 3559)
            {
                icon.sprite = Asset.LoadSprite("atlas_game_corsair", "haidao_icon_zhinanzhen_l@2x");
                text.text = "x" + Utils.GetGainNumberString(itm.itemCount);
            }
            else
            if (Config.GetItem(itm.itemId) == null)
            {
                icon.sprite = Asset.LoadSprite("atlas_game_corsair", "haidao_coin");
                text.text = "";
            }
            else
            {
                icon.sprite = Asset.LoadSprite("atlas_icon", Config.GetItem(itm.itemId).icon);
                text.text = "x" + Utils.GetGainNumberString(itm.itemCount);
            }

            if (icon.sprite == null)
            {
                icon.sprite = Asset.LoadSprite("atlas_game_corsair", "haidao_coin");
                text.text = "";
            }

            var itmConfig = Config.GetItem(itm.itemId);
            if (itmConfig != null)
            {

                info_title_text.text = Config.Str(itmConfig.itemName);
                info_content_text.text = Config.Str(itmConfig.itemDesc);
            }
        }
        /// <summary>
        /// Shows the item info panel and its close button together; OnBtnItemInfoClose hides both.
        /// </summary>
        public void OnBtnItemInfo()
        {

            infoGo.SetActive(true);
            infoCloseBtn.SetActive(true);

        }

        public void OnBtnItemInfoClose()
        {

            infoGo.SetActive(false);
            infoCloseBtn.SetActive(false);
        }
    }

    /// <summary>
    /// Task list that requests task info on start, rebuilds rows from each response, and turns "get
    /// all" on or off by whether any task is claimable.
    /// </summary>
    public class MonopolyGetDice : MonoBehaviour
    {
        public UIScrollView scrollView;
        public UnityEngine.UI.Button btnGetAll;
        public Image imgGetAll;

        void Start()
        {
            NetSender.MonopolyGetTaskInfo();
            EventCenter.Listen("monopoly_get_task_info", OnEvtMonopolyGetTaskInfo);
            EventCenter.Listen("monopoly_get_task_reward", OnEvtMonopolyGetTaskReward);
        }

        void OnDestroy()
        {
            EventCenter.Ignore("monopoly_get_task_info", OnEvtMonopolyGetTaskInfo);
            EventCenter.Ignore("monopoly_get_task_reward", OnEvtMonopolyGetTaskReward);
        }

        /// <summary>
        /// Clears the scroll view, copies one row per task, and passes each row its data. Example:
        /// tasks at 5/5 unrewarded and 2/5 give hasCanGet true, so the button is enabled and shown
        /// in normal colour; otherwise it is disabled and greyed.
        /// </summary>
        void OnEvtMonopolyGetTaskInfo(object[] arr)
        {
            var msg = (MsgMonopolyGetTaskInfo)arr[0];
            bool hasCanGet = false;

            scrollView.Clear();
            for (int i = 0; i < msg.items.Count; i++)
            {
                MonopolyGetDiceItem item = scrollView.Copy(i).GetComponent<MonopolyGetDiceItem>();
                var data = msg.items[i];
                item.SetData(data);
                if (!data.rewarded && data.curValue >= data.maxValue)
                {
                    hasCanGet = true;
                }
            }

            // Disabling the Button component stops clicks while the image stays visible; the grey
            // tint shows that state.
            btnGetAll.enabled = hasCanGet;
            if (hasCanGet)
            {
                Utils.SetNormal(imgGetAll);
            }
            else
            {
                Utils.SetGray(imgGetAll);
            }
        }

        /// <summary>
        /// Only shows the granted rewards; the list is refreshed only when a new task-info event
        /// arrives.
        /// </summary>
        void OnEvtMonopolyGetTaskReward(object[] arr)
        {
            var msg = (MsgMonopolyGetTaskReward)arr[0];
            GameReward.Inst.ShowReward(msg.rewards);
        }

        public void OnBtnClose()
        {
            Destroy(gameObject);
        }

        public void OnBtnGetAll()
        {
            // A null task id is sent for the claim-all request, while single rows send their own
            // id.
            NetSender.MonopolyGetTaskReward(null);
        }
    }

    /// <summary>
    /// One task row. Its three buttons are mutually exclusive states computed from rewarded,
    /// curValue and maxValue.
    /// </summary>
    public class MonopolyGetDiceItem : MonoBehaviour
    {
        public Image icon;
        public Text count;
        public TextMeshProUGUI desc;
        public TextMeshProUGUI progress;
        public GameObject btnGet;
        public GameObject btnGo;
        public GameObject finished;

        private string taskId;

        /// <summary>
        /// Stores the task id for later button presses. Example: 3/5 unrewarded shows Go, 5/5
        /// unrewarded shows Get, and any rewarded task shows only finished, whatever its progress.
        /// </summary>
        public void SetData(MsgMonopolyGetTaskInfo.Item item)
        {
            taskId = item.taskId;
            count.text = item.itemCount.ToString();
            desc.text = item.desc;
            progress.text = string.Format("{0}/{1}", item.curValue, item.maxValue);
            btnGet.SetActive(!item.rewarded && item.curValue >= item.maxValue);
            btnGo.SetActive(!item.rewarded && item.curValue < item.maxValue);
            finished.SetActive(item.rewarded);
        }

        public void OnBtnGet()
        {
            NetSender.MonopolyGetTaskReward(taskId);
        }

        /// <summary>
        /// Tasks 10008 through 10011, except 10007, close the Monopoly screen while a game is
        /// running, or enter a room otherwise. 10007 and any unlisted id only show the task
        /// description as a tip.
        /// </summary>
        public void OnBtnGo()
        {
            switch (taskId)
            {
                case "10008":
                    if (Game.playing)
                    {
                        EventCenter.Trigger("monopoly_close");
                    }
                    else
                    {
                        Logic.EnterRoom();
                    }
                    break;
                case "10007":
                    MessageTip.Inst.Show(desc.text);
                    break;

                case "10009":
                case "10010":
                case "10011":
                    if (Game.playing)
                    {
                        EventCenter.Trigger("monopoly_close");
                    }
                    else
                    {
                        Logic.EnterRoom();
                    }
                    break;
                default:
                    MessageTip.Inst.Show(desc.text);
                    break;
            }
        }

        /// <summary>
        /// Builds the claim message according to context: a table call when a game is running, a
        /// fish message otherwise, with task_id attached in both cases.
        /// </summary>
        void GetTaskReward()
        {
            NetSender.JObjectWrapper jw;
            if (Game.playing)
            {
                jw = NetSender.WrapTableMsg("table_call2", "monopoly_quest_task_reward", -1);
            }
            else
            {
                jw = NetSender.WrapFishMsg("game", "monopoly_quest_task_reward");
            }

            jw.SetParam("task_id", taskId);

            NetCenter.Send(jw.jobj);
        }
    }
    /// <summary>
    /// Drop effect that pops itemCount copies of itemGo at a fish's position and flies them one
    /// after another to the dock. Each landing calls a dock hook, and one property event fires
    /// after the whole timeline.
    /// </summary>
    public class MonopolyItem : MonoBehaviour
    {
        /// <summary>
        /// Used both as the settle-scale duration and as the gap between successive items'
        /// departures.
        /// </summary>
        const float intervalTime = 0.2f;

        int fishId;

        /// <summary>
        /// Default count, replaced by Init before any items are made.
        /// </summary>
        private int itemCount = 6;
        public GameObject itemGo;
        private Vector2 destPos, fishPos;
        private float flyTime;
        private int evtId;

        private void OnEnable()
        {
        }

        private void OnDisable()
        {
        }

        /// <summary>
        /// Stores the target, count and event id, finds the fish, builds all items, and schedules
        /// the single property event.
        /// </summary>
        public void Init(int _evtId, Transform tran, int count, int fishId)
        {
            this.fishId = fishId;
            // The target is 30 units left of the given transform's local position.
            destPos = tran.localPosition + new Vector3(-30, 0, 0);
            itemCount = count;
            evtId = _evtId;
            FishView fish = GameView.inst.GetFishByFishId(fishId);

            // A fish that cannot be found makes all items start from the origin.
            if (fish == null)
            {
                fishPos = Vector3.zero;
            }
            else
            {
                fishPos = Position.View2UI(fish.transform.position);
            }
            // Flight time is the distance at 750 units per second. Example: a 300-unit distance
            // gives 0.4 seconds for every item.
            flyTime = Vector2.Distance(fishPos, destPos) / 750.0f;

            InitEffect();
            // This matches the item timeline: 0.5 delay plus 0.45 scale-up, plus 0.2 scale-in
            // and 0.2 of stagger per item before the last, plus the flight. The property event
            // fires once, when the last item lands. Example: 6 items with a 0.4 flight give
            // 0.95 + 1.2 + 0.4 = 2.55 seconds.
            Invoke("OnEffectFinished", 0.5f + 0.45f + intervalTime * itemCount + flyTime);
        }

        void OnEffectFinished()
        {
            EventCenter.Trigger(PropertyEvents.event_add_property, evtId);
        }

        void InitEffect()
        {
            for (int i = 0; i < itemCount; i++)
            {
                InitItem(i);
            }
        }

        /// <summary>
        /// Item i is created hidden at scale zero under this object. It lands at 0.5 + 0.45 + 0.2 +
        /// 0.2·i + flyTime seconds; with flyTime 0.4, item 0 lands at 1.55 and item 5 at 2.55.
        /// </summary>
        void InitItem(int i)
        {
            var go = Instantiate<GameObject>(itemGo, transform);
            go.transform.localScale = Vector3.zero;
            go.transform.position = fishPos;

            // Overshoots to 1.1 then settles to 1, waits its stagger, then moves and shrinks to
            // 0.7 together. It calls the landing hook and removes itself.
            go.RunAction(GAction.Sequence(
                    GAction.DelayTime(0.5f),
                    GAction.Show(),
                    GAction.ScaleTo(0.45f, 1.1f, 1.1f, 1f),
                    GAction.ScaleTo(intervalTime, 1, 1, 1),
                    GAction.DelayTime(i * intervalTime),
                    GAction.Spawn(
                        GAction.MoveTo(flyTime, destPos),
                        GAction.ScaleTo(flyTime, 0.7f, 0.7f, 1)
                        ),
                    GAction.CallFunc(() =>
                    {
                        // The static hooks are set by the docks as they start and cleared as they
                        // go: the anniversary one, which every dock sets, else the regular dock's
                        // own; with no dock left the item lands with no effect.
                        if (MonopolyAnniversaryDock.itemDrop != null)
                        {
                            MonopolyAnniversaryDock.itemDrop();
                        }
                        else if (MonopolyDock.itemDrop != null)
                        {
                            MonopolyDock.itemDrop();
                        }
                    }),
                    GAction.RemoveSelf()
                ));
            // A second, parallel sequence plays the drop sound when the item appears, so every
            // item plays it at the same moment.
            go.RunAction(GAction.Sequence(
                    GAction.DelayTime(0.5f),
                    GAction.CallFunc(() =>
                    {
                        Audio.PlayEffect("drop_item");
                    })
                ));
        }

        Vector2 GetIconPos()
        {
            return Vector2.zero;
        }

    }

    /// <summary>
    /// Level list panel. It makes one row per mission reward, moves cleared levels to the end,
    /// shows the final reward, and shows the remaining activity time.
    /// </summary>
    public class MonopolyLevel : MonoBehaviour
    {
        public GameObject oneGo, twoGo;
        public Text levelRewardText_one;
        public Text levelRewardText_two;
        public Image levelRewardImage_two;
        public Text levelRewardImageText_two;
        public Text timeCounterText;

        private bool isTimeOver;
        public Transform content;

        /// <summary>
        /// Listens only while enabled; a successful map message rebuilds the rows and the reward
        /// display.
        /// </summary>
        void OnEnable()
        {
            EventCenter.Listen("evt_monopoly_map", OnEventMonopolyInitMap);
        }

        void OnDisable()
        {
            EventCenter.Ignore("evt_monopoly_map", OnEventMonopolyInitMap);
        }

        void Start()
        {
            InitItem();
            SetReward();
        }


        void OnEventMonopolyInitMap(object[] arr)
        {
            var msg = (MsgMonopolyMap)arr[0];
            if (msg.code != 0)
            {
                return;
            }

            InitItem();
            SetReward();
        }
        void InitItem()
        {
            //每次切换地图时先删除item
            MonopolyLevelItem[] oldItems = GetComponentsInChildren<MonopolyLevelItem>();
            for (int i = 0; i < oldItems.Length; i++)
            {
                Destroy(oldItems[i].gameObject);
            }

            List<MonopolyLevelItem> items = new List<MonopolyLevelItem>();
            int count = MonopolyData.mission_rewards.Count;
            for (int i = 0; i < count; i++)
            {
                MonopolyLevelItem item = Asset.LoadPrefab<MonopolyLevelItem>(content, "ui_monopoly", "item");
                item.level = i + 1;
                item.Init();
                // The true flag also finds buttons on inactive children; any row's button closes
                // this whole panel.
                item.GetComponentInChildren<Button>(true).onClick.AddListener(() => { Destroy(gameObject); });
                items.Add(item);
            }
            //根据当前进度排序,已经通关的关卡放在末尾
            for (int i = 0; i < count; i++)
            {
                if (items[i].level < MonopolyData.missionId)
                {
                    items[i].transform.SetAsLastSibling();
                }
            }
        }
        /// <summary>
        /// Exactly one final reward uses the single layout. Any other count uses the two layout,
        /// which reads entries 0 and 1, so it expects at least two.
        /// </summary>
        void SetReward()
        {
            if (MonopolyData.finalRewards.Count == 1)
            {
                oneGo.SetActive(true);
                twoGo.SetActive(false);
                levelRewardText_one.text = Utils.GetGainNumberString(MonopolyData.finalRewards[0].itemCount);
            }
            else
            {
                oneGo.SetActive(false);
                twoGo.SetActive(true);
                levelRewardText_two.text = Utils.GetGainNumberString(MonopolyData.finalRewards[0].itemCount);
                MonopolyReward.GetRewardIcon(MonopolyData.finalRewards[1], levelRewardImage_two, levelRewardImageText_two);
            }
        }
        public void OnClickClose()
        {
            Audio.PlayEffect("window_hide");
            Destroy(gameObject);
        }

        void Update()
        {
            SetSecondText();
        }

        /// <summary>
        /// After time runs out the text stops updating and keeps its last value.
        /// </summary>
        void SetSecondText()
        {
            if (MonopolyData.activityLeftSecond <= 0f)
            {
                if (!isTimeOver)
                {
                    isTimeOver = true;
                }
                return;
            }

            timeCounterText.text = GetSecondTimeString((int)MonopolyData.activityLeftSecond);
        }

        /// <summary>
        /// Formats seconds as hh:mm:ss, or whole days with a suffix from 24 hours on. Example: 3725
        /// gives sec 5, min 62, hour 1, then min 2, so "01:02:05". 90000 gives hour 25, so "1" plus
        /// the suffix.
        /// </summary>
        string GetSecondTimeString(int timer)
        {
            int sec = timer % 60;
            int min = timer / 60;
            int hour = min / 60;

            min = min % 60;

            string result = NumToStr(hour) + ":" + NumToStr(min) + ":" + NumToStr(sec);
            if (hour >= 24)
            {
                result = (hour / 24) + "天";
            }

            return result;
        }

        /// <summary>
        /// Pads to two digits; values of 10 or more are used as they are.
        /// </summary>
        string NumToStr(int num)
        {
            if (num < 10)
            {
                return "0" + num;
            }

            return num.ToString();
        }
    }

    /// <summary>
    /// Lobby entry button that syncs the lobby resource group before opening the popup, and runs
    /// the shared countdown.
    /// </summary>
    public class MonopolyLobbyBtn : MonoBehaviour
    {
        bool isActivityOver;
        /// <summary>
        /// The progress callback does nothing; the popup opens and the BI id is reported only when
        /// the sync succeeds.
        /// </summary>
        public void OnBtnMonopolyLobby()
        {
            Res.SyncGroups(p =>
            {
            }, success =>
            {
                if (success)
                {
                    BI.Inst.ReportBiJustOnce(120212);
                    UIPopup.Load("ui_monopoly", "monopoly");
                }
            }, "lobby");
        }

        void Start()
        {
            NetSender.SendFishMsg("game", "monopoly_map");

        }

        /// <summary>
        /// Same countdown and -1 threshold as the dock, but it only raises the over event and sends
        /// no new_activity request.
        /// </summary>
        void Update()
        {
            if (isActivityOver) return;

            MonopolyData.activityLeftSecond -= Time.deltaTime;
            if (MonopolyData.activityLeftSecond <= -1f)
            {
                isActivityOver = true;
                EventCenter.Trigger("monopoly_activity_over");
            }
        }
    }

    /// <summary>
    /// Board view that lays out the background, map, pointers, rewards, transfers and final reward
    /// for the current mission from MonopolyData, and records special cells in mapMoveType.
    /// </summary>
    public class MonopolyMap : MonoBehaviour
    {

        /// <summary>
        /// Maps a board index to a move type code: pointer cells get 10001 and transfer start cells
        /// get 10004. It is cleared at each rebuild. Dictionary.Add throws if a pointer cell is
        /// also a transfer start.
        /// </summary>
        public static Dictionary<int, int> mapMoveType = new Dictionary<int, int>();
        public Transform bgRoot;
        public Transform mapRoot;
        public Transform itemRoot;
        public RectTransform content;
        /// <summary>
        /// Listens for map messages and asks the server for task notifications each time the board
        /// is enabled.
        /// </summary>
        void OnEnable()
        {
            EventCenter.Listen("evt_monopoly_map", OnEventMonopolyInitMap);
            NetSender.SendFishMsg("game", "monopoly_task_notify");
        }

        void OnDisable()
        {
            EventCenter.Ignore("evt_monopoly_map", OnEventMonopolyInitMap);
        }

        /// <summary>
        /// On success, clears every child of the three roots, then rebuilds. Destroy is deferred to
        /// frame end, so the children stay in place and childCount stays valid during the loops.
        /// </summary>
        public void OnEventMonopolyInitMap(params object[] arr)
        {
            var msg = (MsgMonopolyMap)arr[0];
            if (msg.code != 0)
            {
                return;
            }

            if (bgRoot.childCount > 0)
            {
                for (int i = 0; i < bgRoot.childCount; i++)
                {
                    Destroy(bgRoot.GetChild(i).gameObject);
                }
            }

            if (mapRoot.childCount > 0)
            {
                for (int i = 0; i < mapRoot.childCount; i++)
                {
                    Destroy(mapRoot.GetChild(i).gameObject);
                }
            }

            var itemCount = itemRoot.childCount;
            for (int i = 0; i < itemCount; i++)
            {
                Destroy(itemRoot.GetChild(i).gameObject);
            }

            InitMap();
        }


        void Start()
        {
        }

        /// <summary>
        /// Fills MonopolyData with a fixed 60-cell board: one pointer, ten reward cells and seven
        /// transfers, with the piece on cell 1 of mission 1.
        /// </summary>
        void InitFakeData()
        {
            MonopolyData.pointers = new int[] { 30 };
            MonopolyData.rewards = new int[] { 5, 8, 18, 21, 28, 31, 39, 44, 55, 59 };
            Dictionary<int, int> transfer = new Dictionary<int, int>();
            transfer.Add(27, 8);
            transfer.Add(59, 21);
            transfer.Add(22, 43);
            transfer.Add(35, 58);
            transfer.Add(3, 25);
            transfer.Add(12, 31);
            transfer.Add(7, 16);
            MonopolyData.transfers = transfer;
            MonopolyData.finalPos = 60;
            MonopolyData.chessIndex = 1;
            MonopolyData.missionId = 1;
        }

        /// <summary>
        /// The background comes first because it sizes the scroll content. All item prefabs share
        /// itemRoot, so later groups draw above earlier ones: pointers, then rewards, transfers and
        /// the final reward on top.
        /// </summary>
        void InitMap()
        {
            mapMoveType.Clear();
            InitBg();
            InitPointers();
            InitReward();
            InitTransfer();
            InitFinalReward();
        }

        /// <summary>
        /// Loads the mission's background and map prefabs, and makes the scroll content the map's
        /// size plus 100 units of height.
        /// </summary>
        void InitBg()
        {
            var conf = Config.GetConfigMonopoly(MonopolyData.missionId);
            Debug.Log("Assets/UI/Image/monopoly/" + conf.bg);
            var bg = Asset.LoadPrefab<Image>(bgRoot, "ui_monopoly", conf.bg);
            var map = Asset.LoadPrefab<Image>(mapRoot, "ui_monopoly", conf.map);

            content.sizeDelta = map.rectTransform.rect.size + new Vector2(0, 100);
        }

        void InitChess()
        {
        }

        void InitPointers()
        {
            for (int i = 0; i < MonopolyData.pointers.Length; i++)
            {
                int index = MonopolyData.pointers[i];
                var pt = GetPt(index);
                GameObject obj = Asset.LoadPrefab(itemRoot, "ui_monopoly", "pointer");
                obj.name = "pointer_" + index;
                obj.transform.localPosition = pt;
                mapMoveType.Add(index, 10001);
            }
        }

        /// <summary>
        /// Places one prefab per transfer from its Key cell to its Value cell. A rising transfer is
        /// anchored at the destination, points up along the direction, and is stretched on y only.
        /// Any other transfer is anchored at the start, points along the reverse direction, and
        /// uses the left or right variant by x difference.
        /// </summary>
        void InitTransfer()
        {
            foreach (var item in MonopolyData.transfers)
            {
                var pt1 = GetPt(item.Key);
                var pt2 = GetPt(item.Value);
                float dif_y = pt2.y - pt1.y;
                string resName;
                string imageName = "";

                if (dif_y > 0)
                {
                    resName = "transfer_up";
                }
                else
                {
                    if (pt2.x - pt1.x < 0)
                    {
                        resName = "transfer_down_left";
                        imageName = Config.GetConfigMonopoly(MonopolyData.missionId).transfer_left_image;
                    }
                    else
                    {
                        resName = "transfer_down_right";
                        imageName = Config.GetConfigMonopoly(MonopolyData.missionId).transfer_right_image;
                    }
                }

                var transfer = Asset.LoadPrefab(itemRoot, "ui_monopoly", resName);
                // With a y difference of exactly zero the down variant is used, but its sprite is
                // left as in the prefab.
                if (dif_y < 0)
                {
                    transfer.GetComponentInChildren<Image>().sprite = Asset.LoadSprite("atlas_monopoly", imageName);
                }

                Vector2 dir = pt2 - pt1;
                float dis = Vector2.Distance(pt1, pt2);

                Vector2 offset = dif_y > 0 ? pt2 : pt1;
                //偏移距离
                transfer.transform.localPosition = offset;
                if (dif_y > 0)
                {
                    // Moves the rising transfer's bottom icon down to the start cell, 20 units
                    // short of the full distance.
                    transfer.transform.Find("Icon_bottom").localPosition = new Vector2(0, -dis + 20);
                }

                if (dif_y > 0)
                {
                    transfer.transform.up = dir;
                }
                else
                {
                    transfer.transform.up = -dir;
                }

                // 104.5 is the cell width in GetPt, so the scale is the length in cells. Example:
                // a 209-unit transfer gives scale 2.
                float dest_scale = dis / 104.5f;

                var scale = transfer.transform.Find("scale_root");
                if (dif_y > 0)
                {
                    scale.localScale = new Vector3(1f, dest_scale, 1f);
                }
                else
                {
                    // Down transfers multiply the prefab's own scale uniformly instead of setting
                    // it.
                    scale.localScale *= dest_scale;
                }

                mapMoveType.Add(item.Key, 10004);
            }
        }

        /// <summary>
        /// Places the final reward prefab at the cell given by MonopolyData.finalPos.
        /// </summary>
        void InitFinalReward()
        {
            int index = MonopolyData.finalPos;
            var pt = GetPt(index);
            var go = Asset.LoadPrefab(itemRoot, "ui_monopoly", "final_reward");
            go.transform.localPosition = pt;
        }

        /// <summary>
        /// Places a reward prefab with the mission's gift sprite on each reward cell.
        /// </summary>
        void InitReward()
        {
            foreach (var index in MonopolyData.rewards)
            {
                var pt = GetPt(index);
                GameObject obj = Asset.LoadPrefab(itemRoot, "ui_monopoly", "reward");
                Image icon = obj.GetComponentInChildren<Image>();
                if (icon != null)
                {
                    string giftImage = Config.GetConfigMonopoly(MonopolyData.missionId).gift_image;
                    icon.sprite = Asset.LoadSprite("atlas_monopoly", giftImage);
                    icon.transform.localScale = GetRewardScale(index);
                }

                obj.transform.localPosition = pt;
            }
        }

        /// <summary>
        /// Reward icons are full size on either end of any transfer and 0.75 elsewhere.
        /// </summary>
        Vector3 GetRewardScale(int index)
        {
            foreach (var t in MonopolyData.transfers)
            {
                if (index == t.Key || index == t.Value)
                {
                    return Vector3.one;
                }
            }
            return new Vector3(0.75f, 0.75f, 0.75f);
        }
        /// <summary>
        /// Maps a 1-based cell index to a position on a grid centred on the origin. Rows snake: odd
        /// rows run right to left. Index 0 is one spacing left of the first cell. Example with col
        /// 10 and row 6: cell 3 is at (-261.25, -265), and cell 25 is on row 2, column 4, at
        /// (-52.25, -53).
        /// </summary>
        public Vector2 GetPt(int index)
        {
            float spaceX = 104.5f; //空间横向距离
            float spaceY = 106f; //纵向行距
            int row = MonopolyData.row; //行数
            int col = MonopolyData.col; //列数
            index = index - 1;
            if (index == -1)
            {
                // Example with col 10 and row 6: x is -574.75, one spacing left of column 0's
                // -470.25, and y is -265, the same as row 0.
                float x1 = -((col - (col - 1) * 0.5f) * spaceX);
                float y1 = (1 - row) * 0.5f * spaceY;
                return new Vector2(x1, y1);
            }

            int rowIndex = index / col;
            int colIndex = index % col;
            // Flips the column on odd rows, so cell 11 sits directly above cell 10 when col is 10.
            colIndex = (rowIndex % 2 != 0) ? (col - 1 - colIndex) : colIndex;
            float x = (colIndex - col * 0.5f) * spaceX + 0.5f * spaceX;
            float y = (rowIndex - row * 0.5f) * spaceY + 0.5f * spaceY;
            return new Vector2(x, y);
        }

        public void OnClickClose()
        {
            Destroy(gameObject);
        }
    }
}
