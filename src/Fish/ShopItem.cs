/*
 * Renders one shop product card for gold, diamond or points products and handles its press. Each
 * setter returns early on a null product; otherwise it stores the product with its id and type and
 * fills the price, name, icon and amount. The price shows a points suffix for points-exchange
 * products and a yuan prefix otherwise. Pressing the card orders points products directly. For
 * other products it compares the player's points balance with the price to choose between a
 * confirmation dialog and the shortfall path.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    public class ShopItem : MonoBehaviour
    {
        public Button btnItem;
        public Text twiceImg;                   // 首购标识符

        public Text textPrice;                  // 价格
        public TextMeshProUGUI textName;        // 名称
        public Image productIcon;               // 物品Icon
        public Text textGive;                   // 赠送量

        /// <summary>
        /// Set by whichever setter ran last; OnBtnItem branches on it.
        /// </summary>
        public ShopData.ProductType productType; // 购买类型

        public string id;                       // productId
        /// <summary>
        /// Copied from the product by the gold and diamond setters; the points setter leaves it
        /// unchanged.
        /// </summary>
        public int innerid = 0;

        public GameObject artifactAddition;
        public GameObject themeAddition;
        public GameObject vipPoint;
        public Text pointNumber;


        public TextMeshProUGUI intro2;                //金币界面的文本信息
        /// <summary>
        /// The last product passed to a setter; OnBtnItem reads its price and name.
        /// </summary>
        private ShopData.CommonProduct product;

        public GameObject luckyWheelPanel;

        private void OnEvtBuyGoldAddtion(object[] arr)
        {
        }
        private void OnEvtShopThemeAddition(object[] arr)
        {
            MsgShopThemeAddition msg = (MsgShopThemeAddition)arr[0];
            if (msg.items.ContainsKey(id))
            {
                MsgShopThemeAddition.Item item = msg.items[id];
                Image icon = themeAddition.transform.Find("icon").GetComponent<Image>();
                Text count = themeAddition.transform.Find("count").GetComponent<Text>();
                icon.sprite = Asset.LoadSprite("atlas_icon", item.itemIcon);
                count.text = item.itemCount;
                if (msg.addition > 0 && productType == ShopData.ProductType.Gold)
                {
                    artifactAddition.SetActive(true);
                    themeAddition.SetActive(true);
                    themeAddition.transform.localPosition = new Vector2(-56, -70);
                    ShiftAddition();
                }
                else
                {
                    artifactAddition.SetActive(false);
                    themeAddition.SetActive(true);
                }
            }
        }

        private void ShiftAddition()
        {
            artifactAddition.StopAllActions();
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
                        GAction.MoveTo(0.5f, new Vector2(-56, -11)),
                        GAction.DelayTime(2),
                        GAction.MoveTo(0.5f, new Vector2(-56, 50))
                        )
                    )
                );
        }

        /// <summary>
        /// 设置金币数据
        /// </summary>
        /// <param name="info"></param>
        public void SetChipItemData(ShopData.CommonProduct info)
        {
            if (info == null)
            {
                return;
            }
            product = info;

            // Unlike the other setters, this one takes the type from the product record itself.
            productType = info.type;
            id = info.productId;
            innerid = info.innerId;
            twiceImg.text = Config.Str("string_zaizengjinbi");
            if (info.buyType == ShopData.BuyType.ConchExChange)
            {
                this.textPrice.text = new System.Text.StringBuilder(info.price.ToString()).Append("点券").ToString();
            }
            else
            {
                this.textPrice.text = new System.Text.StringBuilder("￥").Append(info.price.ToString()).ToString();
            }

            productIcon.sprite = Asset.LoadSprite("atlas_icon", info.icon);

            this.textGive.text = Utils.MoneyFormat(info.number, 7);
            this.textName.text = info.name.ToString();

            // A positive ratio shows the artifact badge with the bonus amount.
            if (info.addChipRation > 0)
            {
                artifactAddition.SetActive(true);
                Text count = artifactAddition.transform.Find("value").GetComponent<Text>();
                // The ratio is rounded up to five decimals, and the multiply runs before the
                // divide so truncation happens once: 10000 at 0.25 gives 10000 × 25000 / 100000 =
                // 2500.
                long value = info.number * Mathf.CeilToInt(info.addChipRation * 100000) / 100000;
                count.text = Utils.AbbrWan(value);
            }

            // The lucky wheel panel is shown when the product id appears in the wheel's shop list;
            // the return stops the search at the first match.
            foreach (var item in ActivityLuckyWheelModel.shopList)
            {
                if (item == info.productId)
                {
                    luckyWheelPanel.SetActive(true);
                    return;
                }
            }
        }

        /// <summary>
        /// 设置钻石数据
        /// </summary>
        /// <param name="info"></param>
        public void SetDiamondItemData(ShopData.CommonProduct info)
        {
            if (info == null) { return; };
            product = info;
            // The diamond type is fixed here, whatever type the product record carries.
            productType = ShopData.ProductType.Diamond;

            id = info.productId;
            innerid = info.innerId;

            // Products that are not first-buy hide the bonus label and amount and recentre the
            // icon at (-2, 20) with unit scale; first-buy products show both.
            if (!info.isFirstBuy)
            {
                twiceImg.gameObject.SetActive(false);
                textGive.gameObject.SetActive(false);
                productIcon.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
                productIcon.transform.localPosition = new Vector3(-2, 20, 0);
            }
            else
            {
                twiceImg.gameObject.SetActive(true);
                textGive.gameObject.SetActive(true);
            }

            twiceImg.text = Config.Str("string_zaizengzuanshi");

            if (info.buyType == ShopData.BuyType.ConchExChange)
            {
                this.textPrice.text = new System.Text.StringBuilder(info.price.ToString()).Append("点券").ToString();
            }
            else
            {
                this.textPrice.text = new System.Text.StringBuilder("￥").Append(info.price.ToString()).ToString();
            }

            productIcon.sprite = Asset.LoadSprite("atlas_icon", info.icon);

            this.textGive.text = Utils.MoneyFormat(info.number, 7);
            this.textName.text = info.name.ToString();

        }

        /// <summary>
        /// 设置点券商品
        /// </summary>
        /// <param name="info"></param>

        public void SetConchItemData(ShopData.CommonProduct info)
        {
            if (info == null)
            {
                return;
            }
            product = info;

            id = info.productId;
            productType = ShopData.ProductType.Conch;

            // Points products never show the bonus label or amount; they use the recentred icon
            // and a price scaled by 1.1.
            twiceImg.gameObject.SetActive(false);
            textGive.gameObject.SetActive(false);
            productIcon.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
            productIcon.transform.localPosition = new Vector3(-2, 20, 0);

            if (info.buyType == ShopData.BuyType.ConchExChange)
            {
                this.textPrice.text = new System.Text.StringBuilder(info.price.ToString()).Append("点券").ToString();
            }
            else
            {
                this.textPrice.text = new System.Text.StringBuilder("￥").Append(info.price.ToString()).ToString();
            }
            textPrice.transform.localScale = new Vector3(1.1f, 1.1f, 1.1f);

            productIcon.sprite = Asset.LoadSprite("atlas_icon", info.icon);

            this.textGive.text = Utils.MoneyFormat(info.number, 7);
            this.textName.text = info.name.ToString();

        }

        /// <summary>
        /// 商品点击
        /// </summary>
        public void OnBtnItem()
        {
            // Points products are ordered immediately by id, without a balance check or
            // confirmation.
            if (productType == ShopData.ProductType.Conch)
            {
                NetSender.OrderTransaction(id);
                return;
            }

            int nPrice = product.price;
            // Shortfall path: certified players go on to StoreEx.Buy with the id, name and price;
            // others get a prompt whose OK opens the points tab.
            if (HandlerPlayerProperty.inst.conch < nPrice)
            {
                if (Certificate.inst.isCertification)
                {
                    StoreEx.inst.Buy(id, product.name,nPrice);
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
                // With enough balance, confirming sends the order for this product id; the dialog
                // text is filled with the price, an empty string and the name.
                MessageBox.Inst.Show(
                    new MessageCallback(DoOrderTransaction),
                    null,
                    string.Format(Config.Str("string_xiaohaodianquanduihuan"), nPrice, "", product.name)
                    );
            }
        }

        private void ShowConch()
        {
            // Opens the points tab and, for uncertified players, raises the certification tip with
            // argument 2.
            EventCenter.Trigger("shop_change_tab", "conch");
            if (!Certificate.inst.isCertification)
            {
                EventCenter.Trigger("certification_tip", 2);
            }
        }

        private void DoOrderTransaction()
        {
            NetSender.OrderTransaction(id);
        }
    }
}
