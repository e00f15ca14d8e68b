/*
 * Thin static layer over the AppsFlyer SDK: Initialize passes the dev key and app ID held by the
 * ad manager, and the other two methods build string-to-string parameter maps and send them as
 * rich events.
 */
using System.Collections.Generic;
using UnityEngine;
using EasyMobile;

public class AFWrapper
{
    public static void Initialize()
    {
        // Keys are read from GalvelioAdManager.instance, which must exist before this runs.
        AppsFlyer.init(GalvelioAdManager.instance.Appsflyer_key);
        AppsFlyer.setAppID(GalvelioAdManager.instance.AppID_Google);
    }

    public static void Purchase(string productId, string value)
    {
        Dictionary<string, string> values = new Dictionary<string, string>();
        values.Add(AFInAppEvents.REVENUE, value);
        values.Add(AFInAppEvents.CONTENT_TYPE, "category_a");
        values.Add(AFInAppEvents.CONTENT_ID, productId);
        // Currency is fixed here, so whatever amount the caller passes in value is reported as
        // USD.
        values.Add(AFInAppEvents.CURRENCY, "USD");

        AppsFlyer.trackRichEvent(AFInAppEvents.PURCHASE, values);
    }

    public static void TrackEvent(string eventName, string eventValues = "1") 
    {
        Dictionary<string, string> values = new Dictionary<string, string>();
        // The event name is also the only parameter key, so TrackEvent("x") sends event x with the
        // map {x: "1"}.
        values.Add(eventName, eventValues);

        AppsFlyer.trackRichEvent(eventName, values);
    }
}
