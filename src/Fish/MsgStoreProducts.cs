/*
 * Reads the shop's three product lists and two purchase flags. Each list goes through one reader
 * that tags every product with the list it came from, so type follows the JSON key, not any field
 * of the product. The lists are never null, because an absent or non-array key gives an empty
 * list.
 */
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace Fish
{
    /// <summary>
    /// The shop's products: {"result": {"chip": [product], "diamond": [...], "conch": [...],
    /// "first_charge": bool, "bought_1_gift": bool}}, a product being {"productId", "innerId",
    /// "buyType": "conch"|"money", "price", "icon", "number", "name", "addChipRation",
    /// "isFirstBuy"}.
    /// </summary>
    public class MsgStoreProducts : MsgBase
    {
        public List<ShopData.CommonProduct> chipList;
        public List<ShopData.CommonProduct> diamondList;
        public List<ShopData.CommonProduct> conchList;
        public bool firstChargeBought;
        public bool bought1Gift;

        public MsgStoreProducts(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            chipList = ReadList(result, "chip", ShopData.ProductType.Gold);
            diamondList = ReadList(result, "diamond", ShopData.ProductType.Diamond);
            conchList = ReadList(result, "conch", ShopData.ProductType.Conch);
            firstChargeBought = Bool(result, "first_charge");
            bought1Gift = Bool(result, "bought_1_gift");
        }

        /// <summary>
        /// Keeps the server's order, and an element that is not an object throws in the foreach.
        /// </summary>
        private List<ShopData.CommonProduct> ReadList(JObject result, string key, ShopData.ProductType type)
        {
            List<ShopData.CommonProduct> list = new List<ShopData.CommonProduct>();
            JArray products = result[key] as JArray;
            if (products == null)
            {
                return list;
            }
            foreach (JObject p in products)
            {
                ShopData.CommonProduct product = new ShopData.CommonProduct();
                product.type = type;
                product.productId = String(p, "productId");
                product.innerId = Int(p, "innerId");
                // The comparison is ordinal and case-sensitive: only exactly "money" gives Money,
                // while "conch", "Money" or any other value gives ConchExChange.
                product.buyType = String(p, "buyType") == "money" ? ShopData.BuyType.Money : ShopData.BuyType.ConchExChange;
                product.price = Int(p, "price");
                product.icon = String(p, "icon");
                product.number = Long(p, "number");
                product.name = String(p, "name");
                product.addChipRation = Float(p, "addChipRation");
                product.isFirstBuy = Bool(p, "isFirstBuy");
                list.Add(product);
            }
            return list;
        }
    }
}
