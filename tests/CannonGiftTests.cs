/*
 * Checks the cannon gift feature end to end: a product-list message feeds CannonGift, and then the
 * shop cell, the purchase window, opening a gift box from the bag and the fly-to-cannon animation
 * are driven by their button methods. Listed dispatches a one-product list whose sale window ends
 * a chosen number of seconds from now and returns the single valid product. Purchase and open
 * requests and reports are read from a TestServer, replies are sent back through the dispatcher,
 * and frames are stepped so windows open or close.
 */
using System.Linq;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Fish.Tests
{
    public class CannonGiftTests
    {
        public CannonGiftTests()
        {
            Boot.Start();
            // Conch is reset because player state is static and would otherwise carry over from an
            // earlier test; the buy test counts on starting at 0.
            HandlerPlayerProperty.inst.conch = 0;
        }

        /// <summary>
        /// A product list with one gift on sale for the given seconds.
        /// </summary>
        private static MsgCannonGiftList.Product Listed(long seconds)
        {
            long now = Utils.GetTimeStamp();
            // The sale window opens 10 seconds in the past, so the product is already valid, and
            // ends the given number of seconds ahead. Later asserts rely on the once_buy_max of 20
            // and the new price of 50.
            Boot.Dispatch("{'msgId':2140,'result':{'code':0,'res':{'prodlist':[{'product_id':'gunbox_1','title':'无极炮台','icon':'gunbox_icon','preview':'炮台:10%|钻石:90%|说明',"
                + "'tips':'礼包说明','once_buy_max':20,'price':{'old':120,'new':50},'open_time':[" + (now - 10) + "," + (now + seconds) + "],'gun_crgid':115,"
                + "'wings':['item:13901','item:13902'],'content':[{'name':'item:13452','count':1},{'name':'item:13101','count':5}]}]}}}");
            // Single also checks that exactly one valid product exists.
            return CannonGift.GetValidProducts().Single();
        }

        [Fact]
        public void GiftCellShowsTheProductEndsWithItAndOpensTheWindow()
        {
            MsgCannonGiftList.Product product = Listed(90000);
            CannonGiftItem cell = Asset.LoadPrefab<CannonGiftItem>(UI.canvas, "ui_shop_newer", "cannon_gift_item");
            cell.SetData(product);
            Assert.Equal("无极炮台", cell.title.text);
            // 90000 seconds is 25 hours, and the cell expects 2 in its remaining-time text, so
            // part of a day counts as a whole one.
            Assert.Equal("剩余2天", cell.time.text);
            Assert.Equal("原价120元", cell.oldPrice.text);
            Assert.Equal("50点券", cell.price.text);
            cell.OnBtn();
            CannonGiftWindow window = Boot.Window<CannonGiftWindow>();
            Assert.Equal("礼包说明", window.desc.text);

            // Moving the end time to now makes the product expire; within about a second
            // "evt_gunbox_end" fires with its id, it leaves the valid list, and the open window
            // closes on the next frame.
            product.endTime = Utils.GetTimeStamp();
            object[] ended = null;
            EventCenter.Handler onEnd = args => ended = args;
            EventCenter.Listen("evt_gunbox_end", onEnd);
            PlayerLoop.Run(1.1f);
            EventCenter.Ignore("evt_gunbox_end", onEnd);
            Assert.Equal("gunbox_1", ended[0]);
            Assert.Empty(CannonGift.GetValidProducts());
            PlayerLoop.RunFrame();
            Assert.Null(Boot.Window<CannonGiftWindow>());
        }

        [Fact]
        public void GiftWindowShowsTheGiftAndCountsWithinItsMaximum()
        {
            using (TestServer server = new TestServer())
            {
                CannonGiftWindow window = UIPopup.Load<CannonGiftWindow>("ui_shop_newer", "cannon_gift_window", true);
                window.SetData(Listed(3600));
                // Setting the data makes a 120401 report carrying the gift id.
                Assert.Equal("gunbox_1", (string)server.Report(120401)["proj_gift_id"]);
                PlayerLoop.Run(0.1f);
                Assert.Equal("icon_paotai_115", window.icons[0].sprite.name);
                Assert.True(window.icons[0].GetComponent<Button>().enabled);
                Assert.Equal("x5", window.counts[1].text);
                Assert.Equal("锁定", window.icons[1].GetComponent<ActivityTipsPointer>().title);
                // The preview string lists parts as "name:percent" separated by "|"; the window
                // keeps the names that have a percent and joins them with newlines, so the
                // trailing part without one is dropped.
                Assert.Equal("炮台\n钻石", window.previewRewards.text);
                Assert.Equal("天使之翼", window.wingName.text);
                Assert.Equal("cannon_1", window.eqpt.transform.Find("cannonParent").GetChild(0).name);
                PlayerLoop.Run(3f);
                // The wing name changes after three seconds, which is how the two wings in the
                // product are shown in turn.
                Assert.Equal("恶魔之翼", window.wingName.text);

                // The count starts at 1 and cannot go below it, so subtracting still gives 50.
                window.OnBtnSub();
                Assert.Equal("50", window.price.text);
                window.OnBtnAdd10();
                window.OnBtnAdd();
                // 1 + 10 + 1 = 12 units at 50 = 600.
                Assert.Equal("600", window.price.text);
                window.OnBtnMax();
                // Max gives once_buy_max 20, which is 1000; adding 10 more stays capped at 1000,
                // and subtracting 10 leaves 10, which is 500.
                Assert.Equal("1000", window.price.text);
                window.OnBtnAdd10();
                Assert.Equal("1000", window.price.text);
                window.OnBtnSub10();
                Assert.Equal("500", window.price.text);
                // The slider spans the maximum: 0.25 of 20 is 5 units, which is 250.
                window.slider.value = 0.25f;
                Assert.Equal("5", window.count.text);
                Assert.Equal("250", window.price.text);
            }
        }

        [Fact]
        public void BuyingSendsTheOrderAndOnlyASuccessfulReplyClosesTheWindow()
        {
            using (TestServer server = new TestServer())
            {
                CannonGiftWindow window = UIPopup.Load<CannonGiftWindow>("ui_shop_newer", "cannon_gift_window");
                window.SetData(Listed(3600));
                PlayerLoop.RunFrame();
                window.OnBtnAdd();
                // With conch at 0, two units (100) cannot be paid; the box's OK switches the shop
                // to the "conch" tab instead of buying.
                window.OnBtnBuy();
                MessageBox box = UI.canvas.GetComponentsInChildren<MessageBox>().Last();
                Assert.Equal(Config.Str("string_dianquanbuzu3"), box.content.text);
                object[] tab = null;
                EventCenter.Handler onTab = args => tab = args;
                EventCenter.Listen("shop_change_tab", onTab);
                box.OnBtnOk();
                EventCenter.Ignore("shop_change_tab", onTab);
                Assert.Equal("conch", tab[0]);

                window = UIPopup.Load<CannonGiftWindow>("ui_shop_newer", "cannon_gift_window");
                window.SetData(Listed(3600));
                PlayerLoop.RunFrame();
                // Now exactly 100 conch, enough for the two units, so the confirm box's OK sends
                // the order.
                HandlerPlayerProperty.inst.conch = 100;
                window.OnBtnAdd();
                window.OnBtnBuy();
                UI.canvas.GetComponentsInChildren<MessageBox>().Last().OnBtnOk();
                JObject buy = server.Request();
                Assert.Equal("gunbox", (string)buy["cmd"]);
                Assert.Equal("gunbox_1", (string)buy["params"]["product_id"]);
                Assert.Equal(2, (int)buy["params"]["buy_count"]);

                // A reply with a non-zero code leaves the window open and sends no 120403 report;
                // only the code-0 reply closes it and shows the reward view.
                Boot.Dispatch("{'msgId':2141,'result':{'code':1}}");
                PlayerLoop.RunFrame();
                Assert.NotNull(Boot.Window<CannonGiftWindow>());
                Assert.Null(server.Report(120403));
                Boot.Dispatch("{'msgId':2141,'result':{'code':0,'res':{'items':[{'name':'item:13452','count':2}]}}}");
                PlayerLoop.RunFrame();
                Assert.Null(Boot.Window<CannonGiftWindow>());
                Assert.NotNull(Boot.Window<GameRewardView>());
            }
        }

        [Fact]
        public void OpeningAGiftBoxFromTheBagSendsTheCountAndShowsTheRewards()
        {
            // The bag holds three of kind 13190 under bag id 3.
            Boot.Dispatch("{'msgId':1001,'result':{'tabs':[{'items':[{'id':3,'kindId':13190,'count':3}]}]}}");
            using (TestServer server = new TestServer())
            {
                UserBag bag = UIPopup.Load<UserBag>("ui_bag", "main");
                PlayerLoop.RunFrame();
                // The bag sends a request when it opens; it is taken here so the next Request
                // returns the open order.
                server.Request();
                // The click uses 3190, the kind id without its leading 1.
                EventCenter.Trigger("click_bag_item", 3190);
                bag.OnBtnLeft();
                CannonGiftOpen open = Boot.Window<CannonGiftOpen>();
                PlayerLoop.RunFrame();
                Assert.Equal("3", open.count.text);
                // The count starts at the held 3, and one subtraction leaves 2, which is sent as
                // open_times.
                open.OnBtnSub();
                open.OnBtnOK();
                JObject sent = server.Request();
                Assert.Equal("open_box", (string)sent["params"]["action"]);
                Assert.Equal(13190, (int)sent["params"]["kind_id"]);
                Assert.Equal(2, (int)sent["params"]["open_times"]);

                Boot.Dispatch("{'msgId':2142,'result':{'code':0,'res':{'rewards':[{'name':'item:13453','count':1}]}}}");
                PlayerLoop.RunFrame();
                Assert.Null(Boot.Window<CannonGiftOpen>());
                Assert.Equal("icon_paotai_125", Boot.Window<GameRewardView>().bg.transform.Find("1").GetComponent<GameRewardItem>().icon.sprite.name);
            }
        }

        [Fact]
        public void CollectFliesTheIconsToTheCannonAndEnds()
        {
            GameObject go = new GameObject("collect");
            Transform row = new GameObject("row").AddComponent<HorizontalLayoutGroup>().transform;
            row.SetParent(go.transform);
            for (int i = 0; i < 2; i++)
            {
                new GameObject("icon" + i).transform.SetParent(row);
            }
            go.AddComponent<CannonGiftCollect>().Play(2);
            PlayerLoop.Run(2.8f);
            // The target is a UI point 258 by 40 measured from the bottom-left corner, moved into
            // the centred space by subtracting half the UI width and height.
            Vector3 target = new Vector3(258 - Position.halfUIWidth, 40 - Position.halfUIHeight, 0);
            Assert.True((row.GetChild(0).position - target).magnitude < 0.01f);
            // By 2.8 seconds the first icon has reached the target with its x and y scale at 0.
            Assert.Equal(new Vector3(0, 0, 1), row.GetChild(0).localScale);
            PlayerLoop.Run(1f);
            // Unity's overloaded == reports a destroyed object as null, so this checks the collect
            // object removed itself within the next second.
            Assert.True(go == null);
        }
    }
}
