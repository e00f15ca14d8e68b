// Stand-in for EasyMobile's settings and helpers (part of the plug-in, which can't be had here).
namespace EasyMobile
{
    public static class EM_Settings
    {
        public static AdSettings Advertising { get; } = new AdSettings();
    }

    public class AdSettings
    {
        public bool AdMobEnableTestMode;
        public string[] AdMobTestDeviceIds = new string[0];
    }
}

namespace EasyMobile.Internal
{
    public static class Helper
    {
        public static string AutoTrimId(string id) => id.Trim();
    }
}
