namespace EasyMobile
{
    /// <summary>
    /// Indicates the IAP product types.
    /// </summary>
    public enum IAPProductType
    {
        Consumable,
        NonConsumable,
        Subscription
    }

    /// <summary>
    /// All Android app stores that Easy Mobile's IAP support.
    /// </summary>
    public enum IAPAndroidStore
    {
        /// <summary>
        /// NotSpecified is last, not 0, so an unset field reads as GooglePlay.
        /// </summary>
        GooglePlay,
        AmazonAppStore,
        SamsungApps,
        NotSpecified
    }

    /// <summary>
    /// All IAP stores that Easy Mobile's IAP support.
    /// </summary>
    public enum IAPStore
    {
        /// <summary>
        /// Separate from IAPAndroidStore: GooglePlay is 0 there and 2 here.
        /// </summary>
        AmazonApps,
        AppleAppStore,
        GooglePlay,
        MacAppStore,
        SamsungApps,
        WindowsStore
    }
}
