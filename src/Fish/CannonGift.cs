using System.Collections.Generic;

namespace Fish
{
    /// <summary>
    /// The cannon gift products of the last product-list reply.
    /// </summary>
    public static class CannonGift
    {
        private static List<MsgCannonGiftList.Product> products = new List<MsgCannonGiftList.Product>();

        public static void SetProducts(MsgCannonGiftList msg)
        {
            products = msg.products;
        }

        /// <summary>
        /// The products on sale now.
        /// </summary>
        public static List<MsgCannonGiftList.Product> GetValidProducts()
        {
            long now = Utils.GetTimeStamp();
            return products.FindAll(p => p.bgnTime <= now && now < p.endTime);
        }

        public static void Remove(string prodId)
        {
            products.RemoveAll(p => p.prodId == prodId);
        }
    }
}
