using Billing;
using UnityEngine;

namespace Fish
{
    /// <summary>
    /// Paying with money through the platform's store. A paid order goes to the server, which
    /// credits it; an unpaid one grants nothing.
    /// </summary>
    public class StoreEx
    {
        public static StoreEx inst = new StoreEx();

        public void Buy(string productId, string name, int price)
        {
            Buy(productId, "", name, price);
        }

        /// <summary>
        /// extra is handed on to the server with the order.
        /// </summary>
        public void Buy(string productId, string extra, string name, int price)
        {
            BillingClient.Purchase(productId, name, price, (paid, receipt) =>
            {
                if (paid)
                {
                    NetSender.SendFishMsg("store", "verify_order", "productId", productId, "extra", extra, "receipt", receipt);
                }
                else
                {
                    Debug.Log("Purchase of " + productId + " was not paid");
                }
            });
        }
    }
}
