/*
 * Gender values for ads; Unknown, value 0, is the default.
 */
using UnityEngine.Events;

namespace GoogleMobileAds.Api
{
    public enum Gender
    {
        Unknown,
        Male,
        Female,
    }
}
