using System;

namespace EasyMobile
{
    /// <summary>
    /// Indicates the notification repeating behaviour.
    /// </summary>
    public enum NotificationRepeat
    {
        None,
        EveryMinute,
        EveryHour,
        EveryDay,
        EveryWeek
    }

    /// <summary>
    /// Represents what authorization options the app wants for local notifications and can be combined. 
    /// </summary>
    [Flags]
    public enum NotificationAuthOptions {
        /// <summary>
        /// Flags, so values combine with |: Alert | Sound gives 5.
        /// </summary>
        Alert = (1 << 0), 
        Badge = (1 << 1),
        Sound = (1 << 2),
    }
}
