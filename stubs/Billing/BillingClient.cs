// Stand-in for the platform's billing (in-app purchase) service. No store can be reached here: every
// purchase answers unpaid, unless a test's own call sets paid. The purchases asked for are kept.
using System;
using System.Collections.Generic;

namespace Billing
{
    public static class BillingClient
    {
        /// <summary>
        /// Only a test sets this.
        /// </summary>
        public static bool paid;

        /// <summary>
        /// The product ids asked for, in order.
        /// </summary>
        public static List<string> purchases = new List<string>();

        /// <summary>
        /// Answers with whether it was paid and, when paid, the order's receipt.
        /// </summary>
        public static void Purchase(string productId, string name, int price, Action<bool, string> onResult)
        {
            purchases.Add(productId);
            onResult(paid, paid ? "receipt:" + productId : null);
        }
    }
}
