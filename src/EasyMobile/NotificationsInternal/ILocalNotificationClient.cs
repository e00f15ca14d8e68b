using System;

namespace EasyMobile.NotificationsInternal
{
    /// <summary>
    /// The native side passes notification data as one string. Listeners expose one such handler
    /// for the foreground case and one for the background case.
    /// </summary>
    internal delegate void NativeNotificationHandler(string data);

    /// <summary>
    /// Interface for the native implementation of local notifications.
    /// </summary>
    internal interface ILocalNotificationClient
    {
        #region Common methods

        /// <summary>
        /// Initialize the service with the specified settings and notifications listener.
        /// </summary>
        void Init(NotificationsSettings settings, INotificationListener listener);

        /// <summary>
        /// Determine whether the current client is initialized or not.
        /// </summary>
        bool IsInitialized();
        #endregion

        #region Local Notifications

        /// <summary>
        /// Schedule a local notification which is delivered at the specified date.
        /// </summary>
        void ScheduleLocalNotification(string id, DateTime triggerDate, NotificationContent content);

        /// <summary>
        /// Schedule a local notification which is delivered after the specified delay.
        /// </summary>
        void ScheduleLocalNotification(string id, TimeSpan delay, NotificationContent content);

        /// <summary>
        /// Schedule a local notification which is delivered after the specified delay.
        /// The notification is re-delivered with a regular interval described by the repeat parameter.
        /// </summary>
        void ScheduleLocalNotification(string id, TimeSpan delay, NotificationContent content, NotificationRepeat repeat);

        /// <summary>
        /// Gets a list of all notification requests which have been scheduled and are still pending delivery.
        /// </summary>
        void GetPendingLocalNotifications(Action<NotificationRequest[]> callback);

        /// <summary>
        /// The id is the one given to ScheduleLocalNotification.
        /// </summary>
        void CancelPendingLocalNotification(string id);

        /// <summary>
        /// Acts on requests still pending, as listed by GetPendingLocalNotifications.
        /// </summary>
        void CancelAllPendingLocalNotifications();

        /// <summary>
        /// Separate from the cancel methods, which act only on pending requests.
        /// </summary>
        void RemoveAllDeliveredNotifications();
        #endregion
    }
}
