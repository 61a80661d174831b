#if UNITY_ANDROID || UNITY_IPHONE
namespace GoogleMobileAds.Common
{
    // Provides the starting point for communicating with the Google Mobile Ads SDK.
    public interface IMobileAdsClient
    {
        // Intializes the Google Mobile Ads SDK with the supplied App ID.
        void Initialize(string appId);
    }
}
#endif
