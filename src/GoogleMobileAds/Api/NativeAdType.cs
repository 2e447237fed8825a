/*
 * Kinds of native ad; custom templates are the only kind listed.
 */
using UnityEngine;
using GoogleMobileAds.Common;

namespace GoogleMobileAds.Api
{
    public enum NativeAdType
    {
        CustomTemplate
    };
}
