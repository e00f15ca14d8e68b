// Stand-in for EasyMobile types (part of the plug-in, which can't be had here) that only its
// interfaces and events name: empty here.
namespace EasyMobile
{
    public class AdLocation
    {
    }

    public class NotificationsSettings
    {
    }

    public class NotificationContent
    {
    }

    public class NotificationRequest
    {
    }

    public class LocalNotification
    {
    }

    public class RemoteNotification
    {
    }

    public class SavedGame
    {
    }
}
