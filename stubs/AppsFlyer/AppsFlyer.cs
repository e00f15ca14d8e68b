// Stand-in for the AppsFlyer analytics plug-in (which can't be had here): nothing is sent; the key,
// the app id and each event with its values are kept in order, to be read.
using System.Collections.Generic;

public static class AppsFlyer
{
    public static string devKey;
    public static string appID;
    public static readonly List<KeyValuePair<string, Dictionary<string, string>>> events = new List<KeyValuePair<string, Dictionary<string, string>>>();

    public static void init(string key) => devKey = key;

    public static void setAppID(string id) => appID = id;

    public static void trackRichEvent(string eventName, Dictionary<string, string> eventValues) => events.Add(new KeyValuePair<string, Dictionary<string, string>>(eventName, eventValues));
}

public static class AFInAppEvents
{
    public const string REVENUE = "af_revenue";
    public const string CONTENT_TYPE = "af_content_type";
    public const string CONTENT_ID = "af_content_id";
    public const string CURRENCY = "af_currency";
    public const string PURCHASE = "af_purchase";
}
