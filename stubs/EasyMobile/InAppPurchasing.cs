// Stand-in for EasyMobile's InAppPurchasing (a store, which can't be had here): the products of
// EM_IAPConstants, priced by their names. The store answers unpaid; only a test's own call may mark
// a product paid.
using System;
using System.Collections.Generic;
using System.Linq;

namespace EasyMobile
{
    public class IAPProduct
    {
        public IAPProduct(string name)
        {
            Name = name;
            Price = name.Substring(name.LastIndexOf('_') + 1);
        }

        public string Name { get; }

        public string Price { get; }
    }

    public static class InAppPurchasing
    {
        private static readonly HashSet<string> paid = new HashSet<string>();

        public static event Action<IAPProduct> PurchaseCompleted;
        public static event Action<IAPProduct> PurchaseFailed;
        public static event Action RestoreCompleted;
        public static event Action RestoreFailed;

        /// <summary>
        /// For tests alone: from now on the store takes the player's money for this product, or not.
        /// </summary>
        public static void SetPaidForTest(string productName, bool isPaid)
        {
            if (isPaid)
                paid.Add(productName);
            else
                paid.Remove(productName);
        }

        public static void Purchase(string productName)
        {
            bool known = typeof(EM_IAPConstants).GetFields().Any(field => (string)field.GetValue(null) == productName);
            IAPProduct product = known ? new IAPProduct(productName) : null;
            if (known && paid.Contains(productName))
                PurchaseCompleted?.Invoke(product);
            else
                PurchaseFailed?.Invoke(product);
        }

        public static void RestorePurchases()
        {
            if (paid.Contains(EM_IAPConstants.Product_Remove_Ads) || isSubscribedOwned())
                RestoreCompleted?.Invoke();
            else
                RestoreFailed?.Invoke();
        }

        public static bool isSubscribedOwned() => paid.Contains(EM_IAPConstants.Product_Subscription_5_99);
    }
}
