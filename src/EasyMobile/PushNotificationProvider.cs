namespace EasyMobile
{
    /// <summary>
    /// Indicates which push notification provider to be used.
    /// </summary>
    public enum PushNotificationProvider
    {
        /// <summary>
        /// None is 0, so an unset field reads as None.
        /// </summary>
        None,
        OneSignal
    }
}
