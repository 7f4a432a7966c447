/*
 * Covers the shop window NewerShop, its gift tabs, the first-charge offer and the related badges.
 * They are driven by dispatched server replies and checked through the cells the window builds,
 * the boxes it opens, BillingClient purchases and requests captured by TestServer. The constructor
 * boots the game with no conch, no certification and the first-charge pack marked bought. It then
 * dispatches the Products reply, so a test starts with two chip products, one diamond product and
 * one conch product loaded. Tests that need another start overwrite these singletons first; the
 * first-charge tests, for example, set isBuyNewerFirstCharge false before opening the shop.
 */
using System.Collections.Generic;
using System.Linq;
using Billing;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Fish.Tests
{
    public class ShopTests
    {
        public ShopTests()
        {
            Boot.Start();
            HandlerPlayerProperty.inst.conch = 0;
            Certificate.inst.isCertification = false;
            ShopData.inst.isBuyNewerFirstCharge = true;
            Boot.Dispatch(Products);
        }

        /// <summary>
        /// Two chip products (chip_60 with bonus ratio 0.1, chip_6 with a large number and no
        /// ratio), one diamond product marked first buy, and one conch product bought with money.
        /// </summary>
        private const string Products = "{'msgId':2145,'result':{'first_charge':true,'chip':["
            + "{'productId':'chip_60','price':60,'icon':'icon_gold3','number':600000,'name':'60万金币','addChipRation':0.1},"
            + "{'productId':'chip_6','price':6,'icon':'icon_gold1','number':12345678,'name':'金币'}],"
            + "'diamond':[{'productId':'dia_30','price':30,'icon':'icon_diamond2','number':300,'name':'300钻石','isFirstBuy':true}],"
            + "'conch':[{'productId':'conch_10','buyType':'money','price':10,'icon':'icon_conch','number':100,'name':'100点券'}]}}";

        /// <summary>
        /// The product cells under the shop's scroll content, in display order.
        /// </summary>
        private static ShopItem[] Cells(NewerShop shop)
        {
            return shop.scrollRect.content.GetComponentsInChildren<ShopItem>();
        }

        [Fact]
        public void ShopOpensOnATabWithItsProducts()
        {
            NewerShop.ShowWindow(NewerShop.ShopType.Chip, false);
            NewerShop shop = Boot.Window<NewerShop>();
            ShopItem[] chips = Cells(shop);
            // Chip prices show the price with the conch unit. The bonus badge shows 600000 × 0.1 =
            // 60000 as 6万, and 12345678 shows as 1234万, so counts are cut to whole units of ten
            // thousand.
            Assert.Equal(new[] { "60点券", "6点券" }, chips.Select(c => c.textPrice.text));
            Assert.Equal("60万金币", chips[0].textName.text);
            Assert.Equal("icon_gold3", chips[0].productIcon.sprite.name);
            Assert.Equal("6万", chips[0].artifactAddition.transform.Find("value").GetComponent<Text>().text);
            Assert.Equal("1234万", chips[1].textGive.text);

            // A tab switch shows its cells after a frame; the diamond product's isFirstBuy shows
            // twiceImg.
            shop.OnBtnTab((int)NewerShop.ShopType.Diamond);
            PlayerLoop.RunFrame();
            Assert.Equal("300钻石", Cells(shop).Single().textName.text);
            Assert.True(Cells(shop).Single().twiceImg.gameObject.activeSelf);
            shop.OnBtnTab((int)NewerShop.ShopType.Conch);
            PlayerLoop.RunFrame();
            // The conch product is bought with money, so it shows a ￥ price instead of a conch
            // price, and the tab's currency sprite changes.
            Assert.Equal("￥10", Cells(shop).Single().textPrice.text);
            Assert.Equal("shop_txt_blue_diamond", shop.textDiamond.sprite.name);
        }

        [Fact]
        public void TheOpenShopShowsTheProductsWhenTheyArrive()
        {
            // A products reply without lists leaves the open shop empty, and the later full reply
            // fills the already open window at once, without another frame.
            Boot.Dispatch("{'msgId':2145,'result':{'first_charge':true}}");
            NewerShop.ShowWindow(NewerShop.ShopType.Chip, false);
            NewerShop shop = Boot.Window<NewerShop>();
            Assert.Empty(Cells(shop));
            Boot.Dispatch(Products);
            Assert.Equal(new[] { "60万金币", "金币" }, Cells(shop).Select(c => c.textName.text));
        }

        [Fact]
        public void ConchBuysAskThenOrderAndShortConchLeadsToTheConchTab()
        {
            using (TestServer server = new TestServer())
            {
                NewerShop.ShowWindow(NewerShop.ShopType.Chip, false);
                // Reads off the request sent when the shop opened, so the next Request is the
                // order.
                server.Request();
                NewerShop shop = Boot.Window<NewerShop>();
                // With exactly 60 conch, the 60-conch product asks first and posts
                // order_transaction for chip_60 once confirmed.
                HandlerPlayerProperty.inst.conch = 60;
                Cells(shop)[0].OnBtnItem();
                Assert.Equal("是否消耗60点券兑换60万金币？", Boot.LastBox().content.text);
                Boot.LastBox().OnBtnOk();
                JObject order = server.Request();
                Assert.Equal("order_transaction", (string)order["params"]["action"]);
                Assert.Equal("chip_60", (string)order["params"]["productId"]);

                // At 59, one short, the box reports too little conch. Confirming raises
                // certification_tip with 2 as its first argument, and after a frame the shop shows
                // the conch tab with the conch product as its only cell.
                HandlerPlayerProperty.inst.conch = 59;
                object[] tip = null;
                EventCenter.Handler onTip = args => tip = args;
                EventCenter.Listen("certification_tip", onTip);
                Cells(shop)[0].OnBtnItem();
                Assert.Equal("点券不足，请充值", Boot.LastBox().content.text);
                Boot.LastBox().OnBtnOk();
                EventCenter.Ignore("certification_tip", onTip);
                Assert.Equal(2, tip[0]);
                PlayerLoop.RunFrame();
                Assert.Equal("100点券", Cells(shop).Single().textName.text);
            }
        }

        [Fact]
        public void MoneyBuysGoToTheStoreAndAnUnpaidOneGrantsNothing()
        {
            using (TestServer server = new TestServer())
            {
                NewerShop.ShowWindow(NewerShop.ShopType.Chip, false);
                server.Request();
                // Once certified, the same product goes to BillingClient instead of the server.
                // The marker is the next request the server sees, which shows nothing was sent for
                // the unpaid purchase.
                Certificate.inst.isCertification = true;
                BillingClient.purchases.Clear();
                Cells(Boot.Window<NewerShop>())[0].OnBtnItem();
                Assert.Equal(new[] { "chip_60" }, BillingClient.purchases);
                NetSender.SendFishMsg("game", "marker");
                Assert.Equal("marker", (string)server.Request()["params"]["action"]);

                // With paid set, buying chip_6 completes and posts verify_order with its receipt.
                // paid is cleared right away so other purchases stay unpaid.
                BillingClient.paid = true;
                Cells(Boot.Window<NewerShop>())[1].OnBtnItem();
                BillingClient.paid = false;
                JObject verify = server.Request();
                Assert.Equal("verify_order", (string)verify["params"]["action"]);
                Assert.Equal("receipt:chip_6", (string)verify["params"]["receipt"]);
            }
        }

        /// <summary>
        /// Four packages: two perDay with a 3 s countdown (one free, one priced 6), one perWeek
        /// already sold out, and one life package with countdown 0.
        /// </summary>
        private const string GiftStore = "{'msgId':2143,'result':{'gift_list':["
            + "{'productId':'TY28GIFTSTORE12001','bought_count':0,'all_count':1,'pic':'gift_day','desc':'','limit_type':'perDay','price':0,'items':[{'itemId':'item:13101','count':2}],'label_value':'','countdown':3,'soldOut':0},"
            + "{'productId':'TY28GIFTSTORE12002','bought_count':1,'all_count':3,'pic':'gift_day2','desc':'string_libao','limit_type':'perDay','price':6,'items':[{'itemId':'user:chip','count':50000},{'itemId':'item:13102','count':1}],'label_value':'gift_value_6','countdown':3,'soldOut':0},"
            + "{'productId':'TY28GIFTSTORE12101','bought_count':1,'all_count':1,'pic':'gift_week','desc':'','limit_type':'perWeek','price':30,'items':[],'label_value':'v','countdown':90000,'soldOut':1},"
            + "{'productId':'TY28GIFTSTORE12201','bought_count':0,'all_count':1,'pic':'gift_month','desc':'','limit_type':'life','price':68,'items':[],'label_value':'v','countdown':0,'soldOut':0}]}}";

        [Fact]
        public void GiftStoreCellsShowTheirPackagesAndEndTheirCountdown()
        {
            Boot.Dispatch(GiftStore);
            NewerShop.ShowWindow(NewerShop.ShopType.DayGift, false);
            NewerGift gift = Boot.Window<NewerShop>().gift;
            ShopGiftItem[] cells = gift.scrollView.content.GetComponentsInChildren<ShopGiftItem>();
            // Only the two perDay packages are on the day tab.
            Assert.Equal(2, cells.Length);
            // The free package shows the free label and its item count; the priced one shows 60
            // conch, 50000 chips as 5万, and its 3 s countdown as hours, minutes and seconds.
            Assert.Equal("每日限购1次", cells[0].title.text);
            Assert.Equal("2", cells[0].itemCount2.text);
            Assert.Equal("gift_txt_free", cells[0].label.sprite.name);
            Assert.Equal("60点券", cells[1].price.text);
            Assert.Equal(new[] { "5万", "1" }, new[] { cells[1].itemCount1.text, cells[1].itemCount3.text });
            Assert.Equal("0时0分3秒后消失", cells[1].countdown.text);
            Assert.False(cells[1].soldOut.activeSelf);
            // A cell given a package without a countdown drops its old one.
            cells[0].SetData(ShopData.inst.monthLists[0]);
            // After 3.1 s the second cell's countdown has ended and it shows sold out, while cell
            // 0, now holding monthLists[0], does not.
            PlayerLoop.Run(3.1f);
            Assert.True(cells[1].soldOut.activeSelf);
            Assert.False(cells[0].soldOut.activeSelf);

            Boot.Window<NewerShop>().OnBtnTab((int)NewerShop.ShopType.WeekGift);
            PlayerLoop.RunFrame();
            // The week tab holds only the sold-out week package; tapping it shows the sold-out
            // text from Config.Str.
            ShopGiftItem week = Boot.Window<NewerShop>().gift.scrollView.content.GetComponentsInChildren<ShopGiftItem>().Single();
            Assert.True(week.soldOut.activeSelf);
            week.OnSoldOut();
            Assert.Equal(Config.Str("string_libaoshouqin2"), Boot.LastBox().content.text);

            // A successful 2144 reply with rewards opens a GameRewardView.
            Boot.Dispatch("{'msgId':2144,'result':{'code':0,'rwd':[{'name':'item:13101','count':2}]}}");
            Assert.NotNull(Boot.Window<GameRewardView>());
        }

        [Fact]
        public void FirstChargeOffersThePackAndReopensTheShopOnClose()
        {
            // With the first-charge pack not yet bought, opening the shop requests shop_data and
            // shows FirstChargeNewer in place of the shop; after a frame its animation has played
            // charge.
            ShopData.inst.isBuyNewerFirstCharge = false;
            using (TestServer server = new TestServer())
            {
                NewerShop.ShowWindow(NewerShop.ShopType.Chip);
                Assert.Equal("shop_data", (string)server.Request()["params"]["action"]);
                FirstChargeNewer charge = Boot.Window<FirstChargeNewer>();
                Assert.Null(Boot.Window<NewerShop>());
                PlayerLoop.RunFrame();
                Assert.Equal("charge", charge.ani.lastPlayed);

                // Buying with 10 conch asks in a box and, once confirmed, orders the pack's fixed
                // product id.
                HandlerPlayerProperty.inst.conch = 10;
                charge.OnBtnBuy();
                Boot.LastBox().OnBtnOk();
                Assert.Equal("TY28P000110102", (string)server.Request()["params"]["productId"]);

                // Once the pack is bought, closing the offer set up with SetShopInfo(true,
                // diamond) opens the shop again on the diamond tab, after one request and a frame.
                ShopData.inst.isBuyNewerFirstCharge = true;
                charge.SetShopInfo(true, "diamond");
                charge.OnBtnClose();
                server.Request();
                PlayerLoop.RunFrame();
                Assert.Null(Boot.Window<FirstChargeNewer>());
                Assert.Equal("300钻石", Cells(Boot.Window<NewerShop>()).Single().textName.text);
            }
        }

        [Fact]
        public void TheFirstChargeBoughtClosesItsOfferAndChangesTheWeapon()
        {
            ShopData.inst.isBuyNewerFirstCharge = false;
            using (TestServer server = new TestServer())
            {
                NewerShop.ShowWindow(NewerShop.ShopType.Chip);
                server.Request();
                PlayerLoop.RunFrame();
                // A products reply with first_charge false keeps the offer open. The next reply
                // with first_charge true requests change_weapon for weapon 100 and closes the
                // offer after a frame.
                Boot.Dispatch("{'msgId':2145,'result':{'first_charge':false}}");
                PlayerLoop.RunFrame();
                Assert.NotNull(Boot.Window<FirstChargeNewer>());

                Boot.Dispatch("{'msgId':2145,'result':{'first_charge':true}}");
                JObject change = server.Request();
                Assert.Equal("change_weapon", (string)change["params"]["action"]);
                Assert.Equal(100, (int)change["params"]["weaponId"]);
                PlayerLoop.RunFrame();
                Assert.Null(Boot.Window<FirstChargeNewer>());
            }
        }

        [Fact]
        public void ClientNoticeShowsTheFreeGiftOrTheNotifyCount()
        {
            // With the new store closed, the dot first matches GameNotify's shop gift flag. After
            // the gift store reply it depends on giftType: on for dailyGift, off for weeklyGift.
            ShopData.inst.isNewStoreOpen = false;
            NewerShopClientNotice notice = new GameObject("notice").AddComponent<NewerShopClientNotice>();
            notice.dot = new GameObject("dot");
            notice.giftType = "dailyGift";
            Boot.Dispatch("{'msgId':1008,'result':{'notify':{'gift_store_TY28GIFTSTORE12202':1}}}");
            PlayerLoop.RunFrame();
            Assert.Equal(GameNotify.Inst.GetNotifyShopGift(), notice.dot.activeSelf);

            Boot.Dispatch(GiftStore);
            Assert.True(notice.dot.activeSelf);
            notice.giftType = "weeklyGift";
            Boot.Dispatch(GiftStore);
            Assert.False(notice.dot.activeSelf);
        }

        [Fact]
        public void LuckyWheelListMarksItsShopProductsAndAnEmptyOneClosesTheEvent()
        {
            ActivityLuckyWheelModel.isActivityOpen = true;
            // The lucky-wheel list names chip_6, so only its cell shows the lucky-wheel panel.
            Boot.Dispatch("{'msgId':1003,'result':{'gameId':28,'gdata':{'lucky_wheel_shop_info':['chip_6']}}}");
            NewerShop.ShowWindow(NewerShop.ShopType.Chip, false);
            ShopItem[] chips = Cells(Boot.Window<NewerShop>());
            Assert.False(chips[0].luckyWheelPanel.activeSelf);
            Assert.True(chips[1].luckyWheelPanel.activeSelf);
            // Only the product with a bonus shows its badge; no cell shows the theme badge.
            Assert.Equal(new[] { true, false }, chips.Select(c => c.artifactAddition.activeSelf));
            Assert.DoesNotContain(chips, c => c.themeAddition.activeSelf);
            Assert.True(ActivityLuckyWheelModel.isActivityOpen);
            // An empty lucky-wheel list closes the activity.
            Boot.Dispatch("{'msgId':1003,'result':{'gameId':28,'gdata':{'lucky_wheel_shop_info':[]}}}");
            Assert.False(ActivityLuckyWheelModel.isActivityOpen);
        }
    }
}
