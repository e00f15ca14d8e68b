/*
 * Native ad formats; CustomTemplate is the only member, value 0.
 */
using UnityEngine;
using UnityEngine.Events;

namespace GoogleMobileAds.Api
{
    public enum NativeAdType
    {
        CustomTemplate
    }
}
