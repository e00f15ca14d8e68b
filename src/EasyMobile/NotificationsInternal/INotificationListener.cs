using System;

namespace EasyMobile.NotificationsInternal
{
    /// <summary>
    /// Interface to listen and handle notification data from iOS and Android platform.
    /// </summary>
    internal interface INotificationListener
    {
        /// <summary>
        /// Occurs when a local notification is opened.
        /// </summary>
        event Action<LocalNotification> LocalNotificationOpened;

        /// <summary>
        /// Occurs when a remote notification is opened.
        /// </summary>
        event Action<RemoteNotification> RemoteNotificationOpened;

        /// <summary>
        /// The friendly name of the listener.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Listener method to handle Android local notification data.
        /// This method will be called when a notification (and its data) is received and App on foreground.
        /// </summary>
        NativeNotificationHandler NativeNotificationFromForegroundHandler { get; }

        /// <summary>
        /// Listener method to handle Android local notification data.
        /// This method will be called when a notification (and its data) is received and the user taps the notification or the app icon to open it.
        /// In this case, the foreground handler will not be called.
        /// </summary>
        NativeNotificationHandler NativeNotificationFromBackgroundHandler { get; }
    }
}
