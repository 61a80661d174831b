#if UNITY_ANDROID || UNITY_IPHONE
using System;
using GoogleMobileAds.Api;
using Object = UnityEngine.Object;

namespace GoogleMobileAds.Common
{
    public interface IAdLoaderClient
    {
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        event EventHandler<CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;

        void LoadAd(AdRequest request);
    }
}
#endif
