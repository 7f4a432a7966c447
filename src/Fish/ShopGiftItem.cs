/*
 * Renders one gift-store package card and drives its purchase. SetData fills text, icons, the item
 * row, the value label, the price and a per-second countdown, and keeps the product id and limit
 * type for later handlers. While the card is enabled it listens for theme-addition messages, and
 * when one names this product it alternates two addition badges in a loop. Pressing the card
 * claims a free package, asks to confirm spending points, or takes the shortfall path, depending
 * on the player's balance.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    public class ShopGiftItem : MonoBehaviour
    {
        public GameRedDot redDot;

        private string prodId;
        public TextMeshProUGUI title;
        public Image icon;
        public GameObject artifactAddition;
        public GameObject themeAddition;
        public GameObject descBg;
        public Text desc;
        public GameObject tips;
        public TextMeshProUGUI tipsTxt;
        public GameObject arrow1;
        public GameObject arrow2;
        public GameObject item1;
        public Image itemIcon1;
        public Text itemCount1;
        public GameObject item2;
        public Image itemIcon2;
        public Text itemCount2;
        public GameObject item3;
        public Image itemIcon3;
        public Text itemCount3;
        public Image label;
        public Image value;
        public TextMeshProUGUI countdown;
        public Text price;
        public GameObject soldOut;
		public GameObject vipPoint;
		public Text pointNumber;

        /// <summary>
        /// Seconds left on the card countdown, decremented by _OnCountdown.
        /// </summary>
        private int seconds;
        /// <summary>
        /// Package price times ten; 0 marks a free package in OnBtn.
        /// </summary>
        private int nPrice;
        /// <summary>
        /// Kept from SetData to choose the sold-out message.
        /// </summary>
        private string limit_type;

        public void SetData(MsgNewGiftStore.Package package)
        {
            prodId = package.prodId;

            // The red dot name is set after a 0.1 s delay and reads prodId when it fires, so it
            // follows the latest SetData call.
            Invoke("SetRedDot", 0.1f);

            if (prodId == "TY28GIFTSTORE12209" && !package.soldOut)
            {
                Asset.LoadPrefab(transform, "ui_effect", "shop_item_biankuang", true);
            }

            // Only the life and perDay limit types rewrite the title; any other type leaves the
            // previous title text in place.
            if (package.limit_type == "life")
            {
                title.text = string.Format(Config.Str("string_zhongshenxiangouXci"), package.title);
            }
            else if (package.limit_type == "perDay")
            {
                title.text = string.Format(Config.Str("string_meirixiangouXci"), package.title);
            }
            limit_type = package.limit_type;
            CheckArtifactAddition(package);
            SetIcon(package.icon);

            // An empty description hides its background, while the text is still assigned.
            descBg.SetActive(!string.IsNullOrEmpty(package.desc));
            desc.text = Config.Str(package.desc);
            SetTips(package.tips, package.tipsType);
            SetItems(package);
            // With no value sprite the free label is centred at x 0 and the value image is hidden;
            // otherwise the label moves 68 left to make room for the value image beside it.
            if (string.IsNullOrEmpty(package.value))
            {
                label.sprite = Asset.LoadSprite("atlas_gift", "gift_txt_free");
                label.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -78);
                label.SetNativeSize();
                value.gameObject.SetActive(false);
            }
            else
            {
                label.sprite = Asset.LoadSprite("atlas_gift", "gift_value");
                label.GetComponent<RectTransform>().anchoredPosition = new Vector2(-68, -78);
                label.SetNativeSize();
                value.gameObject.SetActive(true);
                value.sprite = Asset.LoadSprite("atlas_gift", package.value);
                value.SetNativeSize();
            }
            SetCountdown(package.countdown);

            // The price is scaled by ten for both display and purchase checks: 6 becomes 60 and
            // shows "60点券", while exactly 1 becomes 10 and shows "￥1".
            nPrice = package.price * 10;
            if (nPrice == 10)
            {
                price.text = "￥1";
            }
            else
            {
                price.text = nPrice + "点券";
            }
            soldOut.SetActive(package.soldOut);
        }

        private void OnEnable()
        {
            // The listener is added only while the card is enabled and removed in OnDisable, so
            // hidden cards ignore theme-addition messages.
            EventCenter.Listen("shop_theme_addition", OnEvtShopThemeAddition);
        }

        private void OnDisable()
        {
            EventCenter.Ignore("shop_theme_addition", OnEvtShopThemeAddition);
        }

        private void OnEvtShopThemeAddition(object[] arr)
        {
            // The message is taken from the first event argument; entries keyed by other product
            // ids are ignored.
            MsgShopThemeAddition msg = (MsgShopThemeAddition)arr[0];
            if (msg.items.ContainsKey(prodId))
            {
                MsgShopThemeAddition.Item item = msg.items[prodId];
                Image icon = themeAddition.transform.Find("icon").GetComponent<Image>();
                Text count = themeAddition.transform.Find("count").GetComponent<Text>();
                icon.sprite = Asset.LoadSprite("atlas_icon", item.itemIcon);
                count.text = item.itemCount;
                artifactAddition.SetActive(true);
                themeAddition.SetActive(true);
                themeAddition.transform.localPosition = new Vector2(-56, -70);
                ShiftAddition();
            }
        }

        private void ShiftAddition()
        {
            // Stopping existing actions before each RunAction keeps repeated messages from
            // stacking extra loops.
            artifactAddition.StopAllActions();
            // Both loops last 5 s per cycle and run in step. For 2 s the artifact badge rests at y
            // 11. Over the next 0.5 s it rises to 60 while the theme badge rises to -8. The
            // artifact badge then jumps to -50 and both wait 2 s. In the final 0.5 s the artifact
            // badge returns to 11 and the theme badge rises to 50, after which the theme badge
            // snaps back to -70.
            artifactAddition.RunAction(
                GAction.RepeatForever(
                    GAction.Sequence(
                        GAction.DelayTime(2),
                        GAction.MoveTo(0.5f, new Vector2(0, 60)),
                        GAction.MoveTo(0, new Vector2(0, -50)),
                        GAction.DelayTime(2),
                        GAction.MoveTo(0.5f, new Vector2(0, 11))
                        )
                    )
                );

            themeAddition.StopAllActions();
            themeAddition.RunAction(
                GAction.RepeatForever(
                    GAction.Sequence(
                        GAction.MoveTo(0, new Vector2(-56, -70)),
                        GAction.DelayTime(2),
                        GAction.MoveTo(0.5f, new Vector2(-56, -8)),
                        GAction.DelayTime(2),
                        GAction.MoveTo(0.5f, new Vector2(-56, 50))
                        )
                    )
                );
        }

        private void SetRedDot()
        {
            redDot.SetDotName("gift_store_" + prodId);
        }

        public void OnSoldOut()
        {
            // Life-limited packages get one sold-out message; every other limit type gets the
            // second.
            if (limit_type == "life")
            {
                MessageBox.Inst.Show(Config.Str("string_libaoshouqin1"));
            }
            else
            {
                MessageBox.Inst.Show(Config.Str("string_libaoshouqin2"));
            }
        }

        /// <summary>
        /// 礼包购买
        /// </summary>
        public void OnBtn()
        {
            // A price of 0 claims the package for free, with no balance check or confirmation.
            if (nPrice == 0)
            {
                NetSender.SendFishMsg("game", "gift_store_free_get", "productId", prodId);
            }
            else
            {
                // Shortfall path, taken when the balance is below the price or, for the one
                // product id named here, when Store.inst.bought1Gift is false. Only certified
                // players go on to StoreEx.Buy; others get a prompt whose OK opens the points tab.
                if (HandlerPlayerProperty.inst.conch < nPrice || (prodId == "TY28TEXGIFTSTORE12209" && !Store.inst.bought1Gift))
                {
                    if (Certificate.inst.isCertification)
                    {
						StoreEx.inst.Buy(prodId, "", "礼包",nPrice);
					}
					else
					{
						MessageBox.Inst.Show(
							new MessageCallback(ShowConch),
							null,
							"点券不足，请充值"
							);
					}
                }
                else
                {
                    // With enough balance, the confirmation's OK callback sends the order for this
                    // product id.
                    MessageBox.Inst.Show(
                        new MessageCallback(DoOrderTransaction),
                        null,
                        string.Format(Config.Str("string_xiaohaodianquanduanhuanlibao"), nPrice)
                        );
                }
            }
        }

        private void ShowConch()
        {
            // Opens the points tab and, for uncertified players, also raises the certification tip
            // with argument 2.
            EventCenter.Trigger("shop_change_tab", "conch");
            if (!Certificate.inst.isCertification)
            {
                EventCenter.Trigger("certification_tip", 2);
            }
        }

        private void DoOrderTransaction()
        {
            NetSender.OrderTransaction(prodId);
        }

        private void SetIcon(string _icon)
        {
            // The icon is looked up in the icon atlas first and falls back to the gift atlas when
            // that returns null.
            Sprite sprite = Asset.LoadSprite("atlas_icon", _icon);
            if (sprite == null)
            {
                sprite = Asset.LoadSprite("atlas_gift", _icon);
            }
            icon.sprite = sprite;
            icon.SetNativeSize();
        }

        private void CheckArtifactAddition(MsgNewGiftStore.Package package)
        {
            // An addition of 0 or less hides the artifact badge; a positive value is shown through
            // Utils.MoneyFormat with argument 7.
            if (package.addition > 0)
            {
                artifactAddition.SetActive(true);
                Text count = artifactAddition.transform.Find("value").GetComponent<Text>();
                count.text = Utils.MoneyFormat(package.addition, 7);
            }
            else
            {
                artifactAddition.SetActive(false);
            }
        }

        private void SetTips(string _tips, int tipsType)
        {
            if (string.IsNullOrEmpty(_tips))
            {
                tips.SetActive(false);
            }
            else
            {
                tips.SetActive(true);
                tipsTxt.text = Config.Str(_tips);
                // Both arrows show only for tips type 2, and they are left unchanged when the tips
                // are hidden.
                arrow1.SetActive(tipsType == 2);
                arrow2.SetActive(tipsType == 2);
            }
        }

        private void SetItems(MsgNewGiftStore.Package package)
        {
            // The slots follow the item count. One item uses the middle slot, and two use the
            // outer slots at x ±30. Three or more fill all slots, with the outer ones at x ±60,
            // and show only the first three items. An empty list hides every slot.
            if (package.items.Count == 1)
            {
                item1.SetActive(false);
                item2.SetActive(true);
                item3.SetActive(false);
                itemIcon2.sprite = Asset.LoadSprite("atlas_icon", package.items[0].icon);
                itemCount2.text = package.items[0].count;
            }
            else if (package.items.Count == 2)
            {
                item1.SetActive(true);
                item2.SetActive(false);
                item3.SetActive(true);
                item1.transform.localPosition = new Vector2(-30, 0);
                item3.transform.localPosition = new Vector2(30, 0);
                itemIcon1.sprite = Asset.LoadSprite("atlas_icon", package.items[0].icon);
                itemCount1.text = package.items[0].count;
                itemIcon3.sprite = Asset.LoadSprite("atlas_icon", package.items[1].icon);
                itemCount3.text = package.items[1].count;
            }
            else if (package.items.Count >= 3)
            {
                item1.SetActive(true);
                item2.SetActive(true);
                item3.SetActive(true);
                item1.transform.localPosition = new Vector2(-60, 0);
                item3.transform.localPosition = new Vector2(60, 0);
                itemIcon1.sprite = Asset.LoadSprite("atlas_icon", package.items[0].icon);
                itemCount1.text = package.items[0].count;

                itemIcon2.sprite = Asset.LoadSprite("atlas_icon", package.items[1].icon);
                itemCount2.text = package.items[1].count;

                itemIcon3.sprite = Asset.LoadSprite("atlas_icon", package.items[2].icon);
                itemCount3.text = package.items[2].count;
            }
            else
            {
                item1.SetActive(false);
                item2.SetActive(false);
                item3.SetActive(false);
            }
        }

        private void SetCountdown(int _seconds)
        {
            // Any earlier repeating countdown is cancelled first, so reusing the item never starts
            // two timers nor lets an old one mark the new package sold out.
            CancelInvoke("_OnCountdown");
            // A countdown of zero or less hides the timer.
            if (_seconds <= 0)
            {
                countdown.gameObject.SetActive(false);
                return;
            }
            seconds = _seconds;
            countdown.gameObject.SetActive(true);
            countdown.text = _FormatSeconds(_seconds);
            InvokeRepeating("_OnCountdown", 1f, 1f);
        }

        private void _OnCountdown()
        {
            // The count drops before the check, so a start of 3 shows 2 and then 1 at one-second
            // ticks. At the third tick the timer hides and the sold-out mark shows, which changes
            // only the display.
            seconds--;
            if (seconds <= 0)
            {
                countdown.gameObject.SetActive(false);
                soldOut.SetActive(true);
                CancelInvoke("_OnCountdown");
                return;
            }
            countdown.text = _FormatSeconds(seconds);
        }

        private string _FormatSeconds(int seconds)
        {
            // Splits the total into hours, minutes and seconds: 3725 gives 1, 2 and 5.
            int h = seconds / 3600;
            seconds %= 3600;
            int m = seconds / 60;
            seconds %= 60;
            return string.Format(Config.Str("string_libaoxiaoshi"), h, m, seconds);
        }
    }
}
