/*
 * A backpack window that lists the player's items in a scroll view, shows details for one selected
 * item, and offers up to two action buttons for it. When enabled, it subscribes to selection,
 * purchase-result and bag-change events. Start builds one entry per Bag.itemArr slot and requests
 * the item list from the hall server. A selection arrives as the "click_bag_item" event;
 * ClickBagItem stores the item's id, count and action strings, which OnBtnLeft and OnBtnRight
 * later pass to OnBtnClick to send requests, open popups or raise activity events. Bag-change and
 * list-received events destroy and rebuild the entries, which also re-selects an item.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using System;

namespace Fish
{
    /// <summary>
    /// The inspector references below make up the detail panel: the selected item's name, frame,
    /// icon and description, plus two action buttons with their text labels.
    /// </summary>
    public class UserBag : WindowBase
    {
        public ScrollRect scrollRect;
        public TextMeshProUGUI _itemName;
        public Image _itemFrame;
        public Image _itemIcon;
        public TextMeshProUGUI _itemDes;
        public Button _btnLeft;
        public Button _btnRight;
        public Text _labBtnLeft;
        public Text _labBtnRight;


        /// <summary>
        /// The selected item id, where 0 means nothing is selected. Only ClickBagItem sets it, and
        /// only after the bag lookup succeeds; OnBtnClick, ResolveCrystal and ComboArtifact all
        /// read it.
        /// </summary>
        int _curSelectItemId;
        /// <summary>
        /// The item count taken when the item was selected. The resolve, combo and shenqisuipian
        /// checks use it. It is refreshed after a bag change because InitScrollView selects again.
        /// </summary>
        int _curSelectItemNum;
        /// <summary>
        /// Holds the first and second entries of the selected item's actions list, which the left
        /// and right buttons send to OnBtnClick.
        /// </summary>
        string _action1;
        string _action2;
        /// <summary>
        /// Has one BagItem for each Bag.itemArr slot, in slot order. OnBagItemChange uses it to
        /// find the entries it must destroy before a rebuild.
        /// </summary>
        public List<BagItem> itemList = new List<BagItem>();

        // Start is called before the first frame update
        void Start()
        {
            // The list is first built from whatever Bag holds locally, so the window shows
            // something before the server answers the request below.
            InitScrollView();

            // The reply is not handled here; the "item_list_recive" listener set in OnEnable
            // rebuilds the entries when that event arrives.
            NetSender.SendHallMsg("item", "list");
        }

        void InitScrollView()
        {
            // The list is cleared but not destroyed here; OnBagItemChange destroys the old entries
            // before it calls this method.
            itemList.Clear();
            for (int i = 0; i < Bag.itemArr.Count; ++i)
            {
                // An entry prefab is created under the scroll content for every slot, null slots
                // included, so entry positions match slot indexes.
                var bagItem = Asset.LoadPrefab<BagItem>(scrollRect.content.transform, "ui_bag", "bag_item");
                itemList.Add(bagItem);

                // A null slot keeps its entry with no data set on it.
                if (Bag.itemArr[i] != null)
                {
                    bagItem.SetItemData(Bag.itemArr[i]);
                }
            }

            // The current selection is kept if the item is still in the bag; otherwise the first
            // entry is selected. An empty bag or a null first slot sends id 0, and ClickBagItem
            // returns early whenever the lookup gives null.
            int itemId = 0;
            if (Bag.itemArr.Count == 0)
            {
                itemId = 0;
            }
            else
            {
                // For example, if the selected item was sold and the lookup now returns null, the
                // first slot's item is selected; on first open the id is 0, so the first slot is
                // chosen as well.
                itemId = _curSelectItemId == 0 || Bag.inst.GetItemInfoById(_curSelectItemId) == null ? (Bag.itemArr[0] == null ? 0 : Bag.itemArr[0].itemId) : _curSelectItemId;
            }

            // The selection goes through the event, not a direct call, so every "click_bag_item"
            // listener sees it, ClickBagItem included.
            EventCenter.Trigger("click_bag_item", itemId);
        }

        private void OnEnable()
        {
            // Unity runs OnEnable before Start, so this listener is in place when Start's
            // InitScrollView raises the first selection event.
            EventCenter.Listen("click_bag_item", ClickBagItem);
            EventCenter.Listen("bag_item_buy", OnBagItemBuy);
            EventCenter.Listen("bag_item_change", OnBagItemChange);
            // A bag change and a received item list are both handled by a full rebuild.
            EventCenter.Listen("item_list_recive", OnBagItemChange);
        }

        private void OnDisable()
        {
            // Each Ignore passes the same handler used in OnEnable, so a disabled window gets no
            // more callbacks.
            EventCenter.Ignore("click_bag_item", ClickBagItem);
            EventCenter.Ignore("bag_item_buy", OnBagItemBuy);
            EventCenter.Ignore("bag_item_change", OnBagItemChange);
            EventCenter.Ignore("item_list_recive", OnBagItemChange);
        }

        void ClickBagItem(params object[] arr)
        {
            // The event argument must be a boxed int; any other type makes this cast throw.
            int id = (int)arr[0];
            BagItemInfo itemInfo = Bag.inst.GetItemInfoById(id);
            // An id that is not in the bag leaves the previous selection, panel and buttons as
            // they were.
            if (null == itemInfo)   // 当前道具背包里面没有
                return;

            // The selection state is saved before the panel is filled, and the button handlers use
            // it later.
            _curSelectItemId = id;
            _curSelectItemNum = itemInfo.count;
            Config.Item item = Config.GetItem(id);
            // A non-empty special text replaces both the configured description and the expiry
            // suffix.
            if (itemInfo.special != "")
            {
                _itemDes.text = itemInfo.special;
            }
            else
            {
                // 道具有限时
                string str_expires_des = "";
                // expires 0 gives no suffix. An expiry that is already past still adds the suffix,
                // formatted with the empty string GetOverDueTime returns.
                if(itemInfo.expires != 0)
                {
                    string timeStr = GetOverDueTime(itemInfo.expires);
                    str_expires_des = string.Format(Config.Str("string_Xhouzidongxiaohui"), timeStr);
                }

                _itemDes.text = Config.Str(item.itemDesc) + str_expires_des;
            }
            // Only id 3586 gets the yellow frame; every other id gets the plain frame.
            _itemFrame.sprite = Asset.LoadSprite("atlas_icon", id == 3586 ? "icon_frame_yellow" : "icon_frame");
            // For id 3104, the name, icon and description come from Wing.inst.furyUp and the VIP
            // level, not from the item config, and the description set above is replaced. For
            // example, VIP 6 with furyUp set picks the "3" variants; VIP 2 with it unset picks the
            // "1" variants.
            if (3104 == id)
            {
                if(Me.vipLevel < 5)
                {
                    _itemName.text = Wing.inst.furyUp ? Config.Str("string_kuangbao2") : Config.Str("string_kuangbao1");
                    _itemIcon.sprite = Asset.LoadSprite("atlas_icon", Wing.inst.furyUp ? "icon_fury2" : "icon_fury1");
                    _itemDes.text = Config.Str(Wing.inst.furyUp ? "string_kuangbao2miaoshu" : "string_kuangbao1miaoshu");
                }
                else
                {
                    _itemName.text = Wing.inst.furyUp ? Config.Str("string_kuangbao3") : Config.Str("string_kuangbao2");
                    _itemIcon.sprite = Asset.LoadSprite("atlas_icon", Wing.inst.furyUp ? "icon_fury3" : "icon_fury2");
                    _itemDes.text = Config.Str(Wing.inst.furyUp ? "string_kuangbao3miaoshu" : "string_kuangbao2miaoshu");
                }
            }
            else
            {
                // Every other id takes its name and large icon from the item's config entry.
                _itemName.text = Config.Str(item.itemName);
                _itemIcon.sprite = Asset.LoadSprite("atlas_icon", item.bigIcon);
            }


            int ln = item.light_effect;

            // Zero actions hide both buttons. One action centres the left button at x 0; two or
            // more place the first two at -90 and +90. The chosen action strings are kept for
            // OnBtnLeft and OnBtnRight.
            if (itemInfo.actions.Count < 1)
            {
                _btnLeft.gameObject.SetActive(false);
                _btnRight.gameObject.SetActive(false);
            }
            else if (itemInfo.actions.Count < 2)
            {
                // With exactly one action, only the left button is used, centred.
                _action1 = itemInfo.actions[0];
                _btnLeft.gameObject.SetActive(true);
                _btnRight.gameObject.SetActive(false);
                _btnLeft.transform.localPosition = new Vector3(0, -140, 0);
                SetButtonText(_btnLeft, _labBtnLeft, itemInfo.actions[0]);
            }
            else
            {
                // Actions past the second one get no button.
                _action1 = itemInfo.actions[0];
                _action2 = itemInfo.actions[1];
                _btnLeft.gameObject.SetActive(true);
                _btnRight.gameObject.SetActive(true);
                _btnLeft.transform.localPosition = new Vector3(-90, -140, 0);
                _btnRight.transform.localPosition = new Vector3(90, -140, 0);
                SetButtonText(_btnLeft, _labBtnLeft, itemInfo.actions[0]);
                SetButtonText(_btnRight, _labBtnRight, itemInfo.actions[1]);
            }
        }

        /// <summary>
        /// Converts seconds remaining into text in the largest unit that rounds to at least 1:
        /// days, then hours, then minutes, then seconds.
        /// </summary>
        private string GetOverDueTime(int expires)
        {
            // expires is in seconds and the server time in milliseconds. An expiry already past
            // returns an empty string.
            int countdown = (int)(expires - Utils.GetServerNowTime() / 1000);
            if (countdown <= 0)
                return "";

            // This is integer division before the value becomes a double, so the fraction is
            // dropped. For example, countdown 90000 gives day 1; countdown 3599 gives day 0 and
            // hour 0, then min 59.
            double day = countdown / (60 * 60 * 24);

            string timeStr = string.Format(Config.Str("string_Xtian2"), Math.Round(day));
            if(Math.Round(day) < 1)
            {
                double hour = countdown / (60 * 60);
                timeStr = string.Format(Config.Str("string_Xxiaoshi"), Math.Round(hour));
                if (Math.Round(hour) < 1)
                {
                    double min = countdown / 60;
                    timeStr = string.Format(Config.Str("string_Xfenzhong"), Math.Round(min));
                    if(Math.Round(min) < 1)
                    {
                        // Only reached when countdown is between 1 and 59, and the raw countdown
                        // is shown, e.g. 45.
                        timeStr = string.Format(Config.Str("string_Xmiao"), countdown);
                    }
                }
            }
            return timeStr;
        }

        /// <summary>
        /// Sets the button sprite, label font and label text for an action name. An action not
        /// listed here leaves the button looking as the previous selection left it.
        /// </summary>
        private void SetButtonText(Button btn, Text text, string action)
        {
            switch (action)
            {
                case "buy":
                    btn.image.sprite = Asset.LoadSprite("atlas_common", "common_btn_yellow");
                    text.font = Asset.LoadFnt("fnt_btn_yellow");
                    text.text = Config.Str("string_goumai");
                    break;
                case "sell":
                    btn.image.sprite = Asset.LoadSprite("atlas_common", "common_btn_yellow");
                    text.font = Asset.LoadFnt("fnt_btn_yellow");
                    text.text = Config.Str("string_chushou");
                    break;
                case "give":
                    btn.image.sprite = Asset.LoadSprite("atlas_common", "common_btn_green");
                    text.font = Asset.LoadFnt("fnt_btn_green");
                    text.text = Config.Str("string_zengsong");
                    break;
                case "resolve":
                    btn.image.sprite = Asset.LoadSprite("atlas_common", "common_btn_yellow");
                    text.font = Asset.LoadFnt("fnt_btn_yellow");
                    text.text = "分解";
                    break;
                case "combo":
                case "shenqisuipian":
                case "wishweelsuipian":
                    btn.image.sprite = Asset.LoadSprite("atlas_common", "common_btn_green");
                    text.font = Asset.LoadFnt("fnt_btn_green");
                    text.text = Config.Str("string_hecheng");
                    break;
                // Every action in this group shares the same yellow button and label.
                case "weekly_champion":
                case "small_gold_hammer":
                case "small_firecracker":
                case "big_firecracker":
                case "jingpinzongzi":
                case "putongzongzi":
                case "longtoupao":
                case "lueduozhe":
                case "putongbaoxiang":
                case "chaojibaoxiang":
                case "shop_reset_card":
                case "yuquan":
                case "egg":
                case "donghuangzhong":
                case "zhaohunjing":
                case "cangbaotu":
                case "huanqiubaoxiang":
                case "taotie":
                case "longwang":
                case "dianfengzhanshen":
                case "jiguangbaoxiang1":
                case "jiguangbaoxiang2":
                case "jiguangbaoxiang3":
                case "jiguangbaoxiang4":
                case "shengyanchibanglihe":
                case "shouhuzhe":
                case "jijiazhixin":
                case "wishweel":
                case "dahuangfeng":
                case "nengliangzhixin":
                case "torpedo":
                case "zhandouleiting":
                case "zhandouzhiyi":
                case "lianjinlu":
                case "jubaopen":
                case "fantianyin":
                case "xiaolingshi":
                case "dalingshi":
                case "ruishouyingchun":
                case "phone_card":
                case "caishen":
                case "haidaobaozang":
                case "hongtaoqishi":
                case "rongyaozhiguanglihe":
                case "yushenhuanyilihe":
                case "guangsuchuansuolihe":
                case "bainiaochaofenglihe":
                case "hanbinghuanyulihe":
                case "shengdanmao":
                case "xueqiu":
                case "labazhou":
                case "jiaozi":
                case "yuanxiao":
                case "chouma":
                case "tanghulu":
                case "ruyifu":
                case "alisuipian":
                case "nezhasuipian":
                case "zhubajiesuipian":
                case "sunwukongsuipian":
                case "pantao":
                case "qifuling":
                case "hatch":
                case "shenqisuipianlihe":
                case "choujiangquan":
                case "pvp_baoxiang":
                case "wujipaotailihe":
                case "xuanwupaotailihe":
                    btn.image.sprite = Asset.LoadSprite("atlas_common", "common_btn_yellow");
                    text.font = Asset.LoadFnt("fnt_btn_yellow");
                    text.text = Config.Str("string_shiyong");
                    break;
                case "suipiantiaozhuan":
                    btn.image.sprite = Asset.LoadSprite("atlas_common", "common_btn_yellow");
                    text.font = Asset.LoadFnt("fnt_btn_yellow");
                    text.text = Config.Str("string_shiyong");
                    break;
                case "suipianfenjie":
                    btn.image.sprite = Asset.LoadSprite("atlas_common", "common_btn_yellow");
                    text.font = Asset.LoadFnt("fnt_btn_yellow");
                    text.text = Config.Str("分解");
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Uses the action string stored by the last successful ClickBagItem.
        /// </summary>
        public void OnBtnLeft()
        {
            OnBtnClick(_action1);
        }

        /// <summary>
        /// Uses the second action stored by ClickBagItem; the right button is only active when the
        /// item has two or more actions.
        /// </summary>
        public void OnBtnRight()
        {
            OnBtnClick(_action2);
        }

        /// <summary>
        /// Looks up both the bag entry and the config entry again for the stored id, then branches
        /// on the action name.
        /// </summary>
        void OnBtnClick(string action)
        {
            BagItemInfo itemInfo = Bag.inst.GetItemInfoById(_curSelectItemId);
            Config.Item item = Config.GetItem(_curSelectItemId);
            switch (action)
            {
                case "buy":

                    // The VIP checks apply to four ids; each one shows its own message and stops
                    // before the stock-limit check.
                    if (_curSelectItemId == 3110 && Me.vipLevel < 2)
					{
						MessageBox.Inst.Show(Config.Str("string_xuyaoVIP2cainenggoumaihedanjinengo"));
						return;
					}
                    if (_curSelectItemId == 3126 && Me.vipLevel < 5)
					{
						MessageBox.Inst.Show(Config.Str("string_xuyaoVIP5cainenggoumaichaojihedanjinengo"));
						return;
					}
                    if (3104 == _curSelectItemId && Me.vipLevel < 3)
                    {
                        MessageBox.Inst.Show(Config.Str("string_xuyaoVIP3cainenggoumaikuangbaojinengo"));
                        return;
                    }
                    if (3135 == _curSelectItemId && Me.vipLevel < 4)
                    {
                        MessageBox.Inst.Show(Config.Str("string_xuyaoVIP4cainenggoumaigonghuihaojiaoo"));
                        return;
                    }

                    // For example, maxNumber 99 with 99 already held shows the limit message and
                    // opens no purchase dialog.
                    if (item.maxNumber <= itemInfo.count)
                    {
                        MessageBox.Inst.Show(Config.Str("string_daojushuliangshangxian"));
                        break;
                    }

                    // The purchase dialog is created on the root canvas and given the selected id.
                    BagBuyItem bagBuyItem = Asset.LoadPrefab<BagBuyItem>(UI.canvas, "ui_bag", "bag_buy");
                    bagBuyItem.SetData(_curSelectItemId);
                    break;
                case "sell":

                    // Like buy, the sell dialog is a prefab created on the canvas and given the
                    // selected id.
                    Asset.LoadPrefab<BagSellItem>(UI.canvas, "ui_bag", "bag_sell").SetData(_curSelectItemId);
                    break;
                case "give":
                    break;
                case "resolve":

                    // The colour key is chosen by item id minus 3111, so ids 3111 to 3114 map, in
                    // order, to the four entries of this array.
                    string[] arrResolveColorString = new string[] { "string_zi", "string_lan", "string_huang", "string_hong" };
                    // The count from selection time must be at least 10; for example, 9 held shows
                    // the shortage message with the colour name.
                    if (_curSelectItemNum < 10)
                    {
                        MessageBox.Inst.Show(string.Format(Config.Str("string_nindeshuijingbuzu10ge"), Config.Str(arrResolveColorString[_curSelectItemId - 3111])));
                        break;
                    }
                    // ResolveCrystal is passed to the message box as its callback, so the resolve
                    // request is sent from there and not here.
                    MessageBox.Inst.Show(ResolveCrystal, null, string.Format(Config.Str("string_shifoufenjie10gejingshi"), Config.Str(arrResolveColorString[_curSelectItemId - 3111])));
                    break;
                case "torpedo":
                    // The "activity" resource group is synced, and the activity view opens only if
                    // the sync callback reports success.
                    Res.SyncGroups((p) =>
                    {


                    }, (bool success) =>
                    {
                        if (success)
                        {
                            EventCenter.Trigger("evt_show_activity", "activity", "狩猎大白鲨");
                        }
                    }, "activity"); 
                    // The window closes as soon as the sync starts, without waiting for its
                    // result.
                    CloseWindow();
                    break;
                case "combo":
                case "shenqisuipian":
                    // Both actions need at least 10 of the selected item. The message differs by
                    // action, and so does the callback passed to the confirmation box.
                    if (_curSelectItemNum < 10)
                    {
                        if("shenqisuipian" == action)
                            MessageBox.Inst.Show(Config.Str("string_hechengshenqixuyao10gexiangtong"));
                        else
                            MessageBox.Inst.Show(Config.Str("string_nindehedanbuzu10ge"));
                        break;
                    }

                    if("combo" == action)
                        MessageBox.Inst.Show(NetSender.ComboNbomb, null, Config.Str("string_shifoushiyong10gehedanhecheng"));
                    else if("shenqisuipian" == action)
                        MessageBox.Inst.Show(ComboArtifact, null, Config.Str("string_shifoushiyong10geshenqisuipian"));
                    break;
                case "longtoupao":
                case "lueduozhe":
                case "ruishouyingchun":
                case "taotie":
                case "longwang":
                case "dianfengzhanshen":
                case "shouhuzhe":
                case "dahuangfeng":
                case "zhandouleiting":
                case "caishen":
                case "hongtaoqishi":
                    // These weapon items send the server id from Config.GetServeId, not the raw
                    // item id.
                    NetSender.WeaponUseFromBag(Config.GetServeId(_curSelectItemId));
                    break;
                case "jingpinzongzi":
                case "putongzongzi":
                    break;
                case "putongbaoxiang":
                case "chaojibaoxiang":
					break;
				case "shop_reset_card":
					break;
                case "yuquan":
				    break;
                case "egg":
                    // The window is closed before the sync starts. The completion callback raises
                    // the activity event without checking the success flag.
                    CloseWindow();
                    Res.SyncGroups((p) =>
                    {


                    }, (bool success) =>
                    {
                        EventCenter.Trigger("evt_show_activity", "activity", "鸿运当头");
                    }, "activity");
                    break;
                case "donghuangzhong":
                    break;
                case "zhaohunjing":
                    break;
                case "cangbaotu":
                    break;
                case "huanqiubaoxiang":
                    break;
                case "lianjinlu":
                case "jubaopen":
                case "fantianyin":

                    // The action name is stored in Artifact.initArtifact before the popup is
                    // loaded, so each of the three cases passes on its own name.
                    Artifact.initArtifact = action;
                    UIPopup.Load("ui_artifact", "main");
                    CloseWindow();
                    break;
                case "jiguangbaoxiang1":
                case "jiguangbaoxiang2":
                case "jiguangbaoxiang3":
                case "jiguangbaoxiang4":

                    // Both the action name and the item id are sent, so all four box variants
                    // share one request.
                    NetSender.BagUseLaserBox(action, _curSelectItemId);
                    break;
                case "shengyanchibanglihe":
                    break;
                case "jijiazhixin":

                    NetSender.BatteryUpgrade(_curSelectItemId, 109);
                    break;
                case "wishweel":
                    break;
                case "wishweelsuipian":
                    break;
                case "nengliangzhixin":
                    break;
                case "xiaolingshi":
                    break;
                case "dalingshi":
                    break;
                case "phone_card":
					Asset.LoadPrefab<BagUseCard>(UI.canvas, "ui_bag", "bag_card_use").SetData(_curSelectItemId);
                    break;
                case "haidaobaozang":

                    // A return of 0 from SyncGroups loads the corsair prefab into the view right
                    // away and destroys this window. Any other return value shows a message
                    // instead. Both callbacks are empty.
                    if (Res.SyncGroups((p) =>
                    {

                    },(bool success) =>
                        {

                        }, "ui_activity_corsair") == 0)
                    {
                        Asset.LoadPrefab(UI.view, "ui_activity_corsair", "main");
                        Destroy(this.gameObject);
                    }
                    else
                    {
                        MessageBox.Inst.Show(Config.Str("string_haidaoxiazaitishi"));
                    }

                    break;
                case "rongyaozhiguanglihe":
                case "yushenhuanyilihe":
                case "guangsuchuansuolihe":
                case "bainiaochaofenglihe":
                case "hanbinghuanyulihe":
                case "zhandouzhiyi":
                    // These items send the item id plus 10000; for example, 3111 is sent as 13111.
                    NetSender.SendUseWingBox(_curSelectItemId + 10000);
                    break;
                case "shengdanmao":
                case "xueqiu":
                case "labazhou":
                case "jiaozi":
                case "yuanxiao":
                case "chouma":
                case "tanghulu":
                case "ruyifu":
                    // All eight of these items open the same "theme_exchange" activity and then
                    // close the window.
                    EventCenter.Trigger("evt_show_activity", "activity", "theme_exchange");
                    CloseWindow();
                    break;
                case "alisuipian":
                case "nezhasuipian":
                case "zhubajiesuipian":
                case "sunwukongsuipian":
                    UIPopup.Load("ui_warcraft", "warcraft_main");
                    CloseWindow();
                    break;
                case "pantao":
                    UIPopup.Load("ui_uproar_in_heaven", "main");
                    CloseWindow();
                    break;
                case "qifuling":
                    UIPopup.Load("ui_lucky_coming", "main");
                    CloseWindow();
                    break;
                case "hatch":
                    UIPopup.Load("ui_hatch", "hatch_main");
                    CloseWindow();
                    break;
                case "shenqisuipianlihe":
                    // This case and suipianfenjie send itemInfo.id from the bag entry, not
                    // _curSelectItemId.
                    NetSender.SendFishMsg("item", "openrandom", "itemId", itemInfo.id);
                    break;
                case "suipiantiaozhuan":
                    EventCenter.Trigger("evt_show_equipment", "cannon");
                    CloseWindow();
                    break;
                case "suipianfenjie":
                    NetSender.SendFishMsg("item", "open", "itemId", itemInfo.id);
                    // The success message is shown right after the request is sent, without
                    // waiting for a reply.
                    MessageBox.Inst.Show(Config.Str("string_fenjiechenggong"));
                    break;
                case "pvp_baoxiang":
                    // This action is passed to Lua script code as an event carrying the bag
                    // entry's id.
                    LuaUtils.TriggerEvent("EVT_TO_OPEN_PVP_BAOXIANG", itemInfo.id);
                    break;
                case "choujiangquan":
                    UIPopup.Load("ui_lucky_lottery", "main");
                    CloseWindow();
                    break;
                case "wujipaotailihe":
                case "xuanwupaotailihe":
                    // The gift dialog is loaded as a popup and given the bag entry's itemId.
                    UIPopup.Load<CannonGiftOpen>("ui_shop_newer", "cannon_gift_open").SetData(itemInfo.itemId);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Maps a purchase result code to a text key and shows it. Codes 0 to 7 each have a key.
        /// </summary>
        private void OnBagItemBuy(params object[] arr)
        {
            int code = (int)arr[0];
            string strCode = "";
            switch(code)
            {
                case 0:
                    strCode = "string_goumaichenggong";
                    break;
                case 1:
                    strCode = "string_zuanshibuzu";
                    break;
                case 2:
                    strCode = "string_tishengvipdengjihou";
                    break;
                case 3:
                    strCode = "string_daojubucunzai";
                    break;
                case 4:
                    strCode = "string_feimaipin";
                    break;
                case 5:
                    strCode = "string_huodongyiguoqi";
                    break;
                case 6:
                    strCode = "string_xiangou3ge";
                    break;
                case 7:
                    strCode = "string_jiarugonghuicainengmai";
                    break;
                // Any other code leaves the key as the empty string, and that is still passed to
                // Config.Str and shown.
                default:
                    break;
            }

            MessageBox.Inst.Show(Config.Str(strCode));
        }

        /// <summary>
        /// Rebuilds the whole list rather than updating single entries, so counts, removals and
        /// additions all go through InitScrollView.
        /// </summary>
        private void OnBagItemChange(params object[] arr)
        {
            foreach (var item in itemList)
            {
                // Unity's Destroy takes effect at the end of the frame, so the old entries stay
                // under the content until then, next to the new ones.
                Destroy(item.gameObject);
            }
            InitScrollView();
        }

        private void ResolveCrystal()
        {
            // Runs from the resolve confirmation box and sends the selected id plus 10000; for
            // example, 3112 is sent as 13112.
            NetSender.RequestResolve(_curSelectItemId + 10000);
        }

        private void ComboArtifact()
        {
            // Runs from the shenqisuipian confirmation box and uses the same 10000 offset as
            // ResolveCrystal.
            NetSender.ComboArtifact(_curSelectItemId + 10000);
        }
    }
}
