using System.Collections.Generic;

namespace Fish
{
    /// <summary>
    /// The shop's products and gift packages, as the server last sent them.
    /// </summary>
    public class ShopData
    {
        public static ShopData inst = new ShopData();

        public enum ProductType
        {
            Gold,
            Diamond,
            Conch,
        }

        public enum BuyType
        {
            /// <summary>
            /// Paid with conch.
            /// </summary>
            ConchExChange,
            /// <summary>
            /// Paid with money through the store.
            /// </summary>
            Money,
        }

        public class CommonProduct
        {
            public ProductType type;
            public string productId;
            public int innerId;
            public BuyType buyType;
            public int price;
            public string icon;
            public long number;
            public string name;
            /// <summary>
            /// The extra share of chips given on top of number.
            /// </summary>
            public float addChipRation;
            public bool isFirstBuy;
        }

        public List<CommonProduct> chipList = new List<CommonProduct>();
        public List<CommonProduct> diamondList = new List<CommonProduct>();
        public List<CommonProduct> conchList = new List<CommonProduct>();

        /// <summary>
        /// The gift store's packages; null until the store is received.
        /// </summary>
        public List<MsgNewGiftStore.Package> dayLists;
        public List<MsgNewGiftStore.Package> weekLists;
        public List<MsgNewGiftStore.Package> monthLists;

        public bool isBuyNewerFirstCharge;
        public bool isNewStoreOpen;

        /// <summary>
        /// Takes the products and tells the open shop (shop_charge_success); the first charge
        /// turning bought also tells its offer (penny_charge_success).
        /// </summary>
        public void SetProducts(MsgStoreProducts msg)
        {
            bool firstCharged = msg.firstChargeBought && !isBuyNewerFirstCharge;
            chipList = msg.chipList;
            diamondList = msg.diamondList;
            conchList = msg.conchList;
            isBuyNewerFirstCharge = msg.firstChargeBought;
            Store.inst.bought1Gift = msg.bought1Gift;
            EventCenter.Trigger("shop_charge_success");
            if (firstCharged)
            {
                EventCenter.Trigger("penny_charge_success");
            }
        }

        /// <summary>
        /// Takes the gift store and tells its windows (get_new_gift_store).
        /// </summary>
        public void SetGiftStore(MsgNewGiftStore msg)
        {
            dayLists = msg.dayLists;
            weekLists = msg.weekLists;
            monthLists = msg.monthLists;
            isNewStoreOpen = true;
            EventCenter.Trigger("get_new_gift_store");
        }
    }
}
