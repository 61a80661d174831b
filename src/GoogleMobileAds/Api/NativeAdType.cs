#if UNITY_ANDROID || UNITY_IPHONE
using GoogleMobileAds.Common;

namespace GoogleMobileAds.Api
{
    public enum NativeAdType
    {
        CustomTemplate
    }
}
#endif
