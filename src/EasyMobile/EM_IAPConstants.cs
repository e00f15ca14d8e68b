/*
 * Product identifiers for in-app purchases, kept as constants so purchase code and checks use one
 * spelling.
 */
namespace EasyMobile
{
    /// <summary>
    /// Names of the in-app purchase products.
    /// </summary>
    public static class EM_IAPConstants
    {
        /// <summary>
        /// The values use a dot where the constant names use an underscore, so use the constant
        /// rather than rebuilding the string.
        /// </summary>
        public const string Product_AddCoin_0_99 = "AddCoin_0.99";
        public const string Product_AddCoin_4_99 = "AddCoin_4.99";
        public const string Product_Subscription_5_99 = "Subscription_5.99";
        public const string Product_AddCoin_19_99 = "AddCoin_19.99";
        public const string Product_AddCoin_9_99 = "AddCoin_9.99";
        public const string Product_Remove_Ads = "Remove_Ads";
        public const string Product_AddCoin_2_99 = "AddCoin_2.99";
        public const string Product_AddCoin_49_99 = "AddCoin_49.99";
    }
}
