/*
 * Exercises the bag list, the bag window and its item actions, the buy dialog, the artifact window
 * and the wing-and-cannon combine view through the test host. Each test boots the client and
 * resets the VIP level and the laser-sale flag that the item rules read. It then fills the bag by
 * dispatching a trade-rules message and a bag list, and presses window buttons from C# or through
 * the Lua state. Finally it checks texts, requests read from a TestServer, and raised events. A
 * frame is run after a window loads or closes before it is checked, and timed behaviour is driven
 * by PlayerLoop.Run.
 */
using System.Linq;
using LuaInterface;
using Newtonsoft.Json.Linq;
using Spine.Unity;
using UnityEngine;
using Xunit;

namespace Fish.Tests
{
    public class BagTests
    {
        public BagTests()
        {
            Boot.Start();
            Me.vipLevel = 0;
            Me.laserSaleStatus = false;
        }

        /// <summary>
        /// Trade rules, then a bag list through the dispatcher.
        /// </summary>
        private static void FillBag(string items, int tradeStatus = 1)
        {
            // tradeStatus defaults to 1. The rules name 13107 as present-limited and give 3106 a
            // sellLists entry of 0. Calling again with tradeStatus 0 removes giving: in the first
            // test, 3553 goes from sell and give to sell only.
            Boot.Dispatch("{'msgId':1003,'result':{'gameId':9999,'gdata':{'tradeStatus':" + tradeStatus + ",'present_limit_items':[13107],'sellLists':{'3106':0}}}}");
            Boot.Dispatch("{'msgId':1001,'result':{'tabs':[{'items':[" + items + "]}]}}");
        }

        [Fact]
        public void BagListFoldsStacksAndAppliesTheTradeRules()
        {
            Me.vipLevel = 2;
            // Kind ids are looked up as items: 13111 is item 3111, and its two stacks (ids 1 and
            // 2, counts 4 and 6) fold into one entry of 10. Kinds 13685 and 13690 both count
            // toward item 3684 (1 + 2 = 3), and kind 13088 yields no item 3088.
            FillBag("{'id':1,'kindId':13111,'count':4},{'id':2,'kindId':13111,'count':6},{'id':3,'kindId':13685,'count':1},{'id':4,'kindId':13690,'count':2},"
                + "{'id':5,'kindId':13106,'count':1},{'id':6,'kindId':13107,'count':1},{'id':7,'kindId':13553,'count':1},{'id':8,'kindId':13088,'count':1}");
            Assert.Equal(10, Bag.inst.GetItemInfoById(3111).count);
            Assert.Equal(new[] { 1, 2 }, Bag.inst.GetItemInfoById(3111).idArray);
            Assert.Equal(3, Bag.inst.GetItemInfoById(3684).count);
            Assert.Null(Bag.inst.GetItemInfoById(3088));
            // The list begins with items that were not in the bag list at all, 3101 to 3126, so
            // they appear whether held or not.
            Assert.Equal(new[] { 3101, 3102, 3103, 3104, 3110, 3126 }, Bag.itemArr.Take(6).Select(i => i.itemId));
            // 3106 is listed unsellable, 3107 is unlisted without laser sale and may not be given.
            Assert.Equal(new[] { "give" }, Bag.inst.GetItemInfoById(3106).actions);
            Assert.Empty(Bag.inst.GetItemInfoById(3107).actions);
            // An item named on neither trade list can be both sold and given while tradeStatus is
            // 1.
            Assert.Equal(new[] { "sell", "give" }, Bag.inst.GetItemInfoById(3553).actions);

            // Used up: a fixed item and one of the present-limit list stay at zero, others go.
            Boot.Dispatch("{'msgId':1002,'result':{'userId':0,'itm':{'item:13101':0,'item:13107':0,'item:13111':0}}}");
            Assert.Equal(0, Bag.inst.GetItemInfoById(3101).count);
            Assert.Equal(0, Bag.inst.GetItemInfoById(3107).count);
            Assert.Null(Bag.inst.GetItemInfoById(3111));

            FillBag("{'id':7,'kindId':13553,'count':1}", 0);
            Assert.Equal(new[] { "sell" }, Bag.inst.GetItemInfoById(3553).actions);
        }

        [Fact]
        public void BagWindowListsTheItemsAndShowsTheClickedOne()
        {
            Me.vipLevel = 2;
            // Expiry in server seconds: the server time is divided by 1000, then 2 h 30 s is
            // added. For example, 1,000,000 gives 1000 + 7230 = 8230. The window describes this as
            // two hours.
            long inTwoHours = Utils.GetServerNowTime() / 1000 + 2 * 3600 + 30;
            FillBag("{'id':1,'kindId':13111,'count':3,'expires':" + inTwoHours + "},{'id':2,'kindId':13553,'count':1}");
            using (TestServer server = new TestServer())
            {
                // Loading the window and running a frame makes it ask the server for the list (cmd
                // item, action list). It then shows one entry per bag item, including the stack of
                // 3 crystals.
                UserBag bag = UIPopup.Load<UserBag>("ui_bag", "main");
                PlayerLoop.RunFrame();
                JObject list = server.Request();
                Assert.Equal("item", (string)list["cmd"]);
                Assert.Equal("list", (string)list["params"]["action"]);
                Assert.Equal(Bag.itemArr.Count, bag.itemList.Count);
                Assert.Equal("3", bag.itemList.First(b => b.icon.sprite.name == "icon_crystal_purple_big").count.text);

                // Clicking the 3111 entry shows its name, the expiry text at the end of its
                // description, and its big icon. Only the left button shows, labelled for breaking
                // the item down. The 3553 entry, which can be given, also shows the right button
                // with the give label.
                bag.itemList[Bag.itemArr.FindIndex(i => i.itemId == 3111)].OnClick();
                Assert.Equal("紫水晶", bag._itemName.text);
                Assert.EndsWith("2小时后自动消失", bag._itemDes.text);
                Assert.Equal("2小时后自动消失", Bag.inst.GetItemExpiresDes((int)inTwoHours));
                Assert.Equal("icon_crystal_purple_big", bag._itemIcon.sprite.name);
                Assert.True(bag._btnLeft.gameObject.activeSelf);
                Assert.False(bag._btnRight.gameObject.activeSelf);
                Assert.Equal("分解", bag._labBtnLeft.text);

                bag.itemList[Bag.itemArr.FindIndex(i => i.itemId == 3553)].OnClick();
                Assert.True(bag._btnRight.gameObject.activeSelf);
                Assert.Equal("赠送", bag._labBtnRight.text);
            }
        }

        private static UserBag OpenOn(int itemId)
        {
            // The window gets one frame after loading. The item is then selected through the
            // click_bag_item event rather than an entry's OnClick.
            UserBag bag = UIPopup.Load<UserBag>("ui_bag", "main");
            PlayerLoop.RunFrame();
            EventCenter.Trigger("click_bag_item", itemId);
            return bag;
        }

        [Fact]
        public void ItemActionsDoWhatTheirBranchSays()
        {
            // VIP is 0 from the constructor. 3101 is held 999 times, 3111 nine times and 3112 ten
            // times; the other kinds once each.
            FillBag("{'id':1,'kindId':13111,'count':9},{'id':2,'kindId':13112,'count':10},{'id':3,'kindId':13140,'count':1},{'id':4,'kindId':13150,'count':1},"
                + "{'id':5,'kindId':13160,'count':1},{'id':6,'kindId':13555,'count':1},{'id':7,'kindId':13621,'count':1},{'id':8,'kindId':13170,'count':1},{'id':9,'kindId':13101,'count':999}");
            using (TestServer server = new TestServer())
            {
                // Buy: the VIP gate, the maximum count, then the buy dialog.
                OpenOn(3110).OnBtnRight();
                // Item 3110 needs VIP 2, so at VIP 0 its right button gives only the VIP message.
                // 3101, held 999 times, hits the count limit, while 3102 opens the buy dialog.
                Assert.Equal("需要VIP2才能购买核弹技能哦", Boot.Window<MessageBox>().content.text);
                OpenOn(3101).OnBtnLeft();
                Assert.Equal("道具数量已达上限", UI.canvas.GetComponentsInChildren<MessageBox>().Last().content.text);
                OpenOn(3102).OnBtnLeft();
                Assert.NotNull(Boot.Window<BagBuyItem>());

                OpenOn(3111).OnBtnLeft();
                // Several boxes can be on the canvas by now, so the latest is taken as the last
                // one found. Breaking down needs 10 crystals: nine purple ones are refused, ten
                // blue ones ask for confirmation, and OK sends resolve with kind id 13112.
                Assert.Equal("您的紫水晶不足10个", UI.canvas.GetComponentsInChildren<MessageBox>().Last().content.text);
                OpenOn(3112).OnBtnLeft();
                MessageBox confirm = UI.canvas.GetComponentsInChildren<MessageBox>().Last();
                Assert.Equal("是否分解10个蓝水晶？", confirm.content.text);
                confirm.OnBtnOk();
                Assert.Equal(13112, (int)server.Request("resolve")["params"]["itemId"]);

                // Use actions send their own requests: 3140 sends use_weapon with serveId 2140,
                // 3150 sends use_laser_box with its box name, and 3160 sends use_wing_box with
                // kind id 13160.
                OpenOn(3140).OnBtnLeft();
                Assert.Equal(2140, (int)server.Request("use_weapon")["params"]["serveId"]);
                OpenOn(3150).OnBtnLeft();
                JObject laser = server.Request("use_laser_box");
                Assert.Equal("jiguangbaoxiang1", (string)laser["params"]["box"]);
                OpenOn(3160).OnBtnLeft();
                Assert.Equal(13160, (int)server.Request("use_wing_box")["params"]["itemId"]);

                object[] pvp = null;
                // This action raises an event instead of sending a request. The handler is kept so
                // Ignore removes the same instance, and the first argument received is 8.
                EventCenter.Handler onPvp = args => pvp = args;
                EventCenter.Listen("EVT_TO_OPEN_PVP_BAOXIANG", onPvp);
                OpenOn(3170).OnBtnLeft();
                EventCenter.Ignore("EVT_TO_OPEN_PVP_BAOXIANG", onPvp);
                Assert.Equal(8, pvp[0]);

                // 3555 opens the artifact window on jubaopen. 3621 shows hatch_main under the
                // canvas after a frame and removes the bag. bag == null uses Unity's Object
                // equality, which is true for a destroyed object; Assert.Null would fail because
                // the reference itself is still held.
                UserBag bag = OpenOn(3555);
                bag.OnBtnLeft();
                Assert.Equal("jubaopen", Artifact.initArtifact);
                Assert.NotNull(Boot.Window<Artifact>());
                OpenOn(3621).OnBtnLeft();
                PlayerLoop.RunFrame();
                Assert.NotNull(UI.canvas.Find("hatch_main"));
                Assert.True(bag == null);

                // A reply with code 1 shows the not-enough-diamonds message.
                Boot.Dispatch("{'msgId':1007,'result':{'code':1}}");
                Assert.Equal("钻石不足", UI.canvas.GetComponentsInChildren<MessageBox>().Last().content.text);
            }
        }

        [Fact]
        public void BuyDialogCountsWithinItsLimitAndSends()
        {
            // 990 held under the 999 cap leaves room to buy 9.
            FillBag("{'id':1,'kindId':13102,'count':990}");
            int price = Config.GetItem(3102).price;
            using (TestServer server = new TestServer())
            {
                BagBuyItem buy = Asset.LoadPrefab<BagBuyItem>(UI.canvas, "ui_bag", "bag_buy");
                buy.SetData(3102);
                // Sub at 1 stays at 1, so 1 is the floor. One add makes 2 and shows twice the
                // price.
                buy.OnBtnSub();
                Assert.Equal("1", buy._buyNum.text);
                buy.OnBtnAdd();
                Assert.Equal((2 * price).ToString(), buy._diamondNum.text);
                // Held for a second: 0.5 s, then a step every 0.1 s, up to 999 less the 990 held.
                buy.OnBtnPress();
                // 1.05 s of holding gives six steps, 2 + 6 = 8. After the release, another second
                // adds nothing.
                PlayerLoop.Run(1.05f);
                buy.OnBtnPressUp();
                PlayerLoop.Run(1f);
                Assert.Equal("8", buy._buyNum.text);
                // Through the Lua state the methods are called as Lua sees them (b:OnBtnAdd passes
                // b as self). Two adds reach the cap: 8 + 1 = 9, and the second add stays at 9.
                // Then the sub press starts, and 0.55 s of it takes one step back to 8.
                Framework4Unity.Instance.luaState.DoString<LuaFunction>("return function(b) b:OnBtnAdd(); b:OnBtnAdd(); b:OnBtnSubPress() end").Call(buy);
                Assert.Equal("9", buy._buyNum.text);
                PlayerLoop.Run(0.55f);
                buy.OnBtnSubPressCancel();
                Assert.Equal("8", buy._buyNum.text);
                // OK sends a buy request with kind id 13102 and count 8. The window is gone after
                // a frame.
                buy.OnBtnOK();
                JObject sent = server.Request();
                Assert.Equal("buy", (string)sent["params"]["action"]);
                Assert.Equal(13102, (int)sent["params"]["itemId"]);
                Assert.Equal(8, (int)sent["params"]["count"]);
                PlayerLoop.RunFrame();
                Assert.Null(Boot.Window<BagBuyItem>());
            }
        }

        [Fact]
        public void ArtifactWindowOpensOnItsArtifactAndUsesIt()
        {
            FillBag("{'id':1,'kindId':13554,'count':2}");
            // Set before loading, initArtifact picks the artifact shown first. For it the
            // privilege marker is hidden and Use is disabled.
            Artifact.initArtifact = "fantianyin";
            Artifact art = UIPopup.Load<Artifact>("ui_artifact", "main");
            PlayerLoop.RunFrame();
            Assert.Equal("翻天印", art.title.text);
            Assert.False(art.currPrivilege.activeSelf);
            Assert.False(art.btnUse.interactable);

            // Index 0 selects the artifact of which two are held, shown with count 2, and opens
            // its description.
            Framework4Unity.Instance.luaState.DoString<LuaFunction>("return function(a) a:SelectItem(0); a:OnBtnDesc() end").Call(art);
            Assert.Equal("炼金炉", art.title.text);
            Assert.Equal("2", art.count.text);
            Assert.True(art.desc.activeSelf);
            art.OnBtnDescClose();
            Assert.False(art.desc.activeSelf);
            using (TestServer server = new TestServer())
            {
                // Use sends kind id 13554 and plays the use animation.
                art.OnBtnUse();
                Assert.Equal(13554, (int)server.Request()["params"]["itemId"]);
                Assert.Equal("use", art.useAnimator.lastPlayed);
                // The reply takes the count to 0: none held, no use.
                Boot.Dispatch("{'msgId':1002,'result':{'userId':0,'itm':{'item:13554':0}}}");
                Assert.Equal("0", art.count.text);
                Assert.False(art.btnUse.interactable);
            }
            art.OnBtnClose();
            PlayerLoop.RunFrame();
            Assert.Null(Boot.Window<Artifact>());
        }

        [Fact]
        public void CombineShowsTheWingThenAPreviewCannon()
        {
            GameObject wingPrefab = AssetBundle.LoadFromFile(System.IO.Path.Combine(Application.streamingAssetsPath, "ui_wing")).LoadAsset<GameObject>("3901");
            // showTime is set to 1 on the loaded prefab. The cannon appears only once 1.1 s have
            // run, not after the first frame.
            wingPrefab.GetComponent<WingProperty>().showTime = 1f;
            // The combine object gets children named wingParent and cannonParent before the
            // component is added; the test finds its results under these names.
            GameObject go = new GameObject("combine");
            new GameObject("wingParent").transform.SetParent(go.transform);
            new GameObject("cannonParent").transform.SetParent(go.transform);
            EquipmentCombine combine = go.AddComponent<EquipmentCombine>();
            combine.wingId = 3901;
            combine.cannonId = 115;
            PlayerLoop.RunFrame();
            Transform wing = combine.transform.Find("wingParent").GetChild(0);
            Assert.Equal(new[] { "standby" }, wing.GetComponentInChildren<SkeletonGraphic>().AnimationState.tracks[0]);
            // Layer 5, Unity's UI layer, is set on the wing and later on the cannon.
            Assert.Equal(5, wing.gameObject.layer);
            Assert.Equal(0, combine.transform.Find("cannonParent").childCount);

            PlayerLoop.Run(1.1f);
            Transform cannon = combine.transform.Find("cannonParent").GetChild(0);
            Assert.Equal("cannon_1", cannon.name);
            Assert.Equal(115, cannon.GetComponent<EquipmentCannon>().cannonId);
            Assert.Equal(5, cannon.gameObject.layer);
            // 0.3 s later the cannon's root child has a SortingNode and its animator plays fire.
            PlayerLoop.Run(0.3f);
            Assert.NotNull(cannon.Find("root").GetComponent<SortingNode>());
            Assert.Equal("fire", cannon.GetComponentInChildren<Animator>().lastPlayed);
            wingPrefab.GetComponent<WingProperty>().showTime = 0f;

            // With showTime back at 0, the next wing, 3902, plays Stand after one frame.
            combine.LoadWing(3902, 1f, false);
            PlayerLoop.RunFrame();
            Assert.Equal("Stand", combine.transform.Find("wingParent").GetComponentInChildren<Animator>().lastPlayed);
        }
    }
}
