#if UNITY_ANDROID || UNITY_IPHONE
using System;
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    // Provides methods for creating interstitial ads, registering callbacks to
    // receive ad state change notifications, and controlling the ad display and
    // loading behavior.
    public interface IInterstitialClient
    {
        // Callback fired when an ad request has successfully loaded.
        event EventHandler<EventArgs> OnAdLoaded;

        // Callback fired when the ad failed to load.
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        // Callback fired when the ad is displayed.
        event EventHandler<EventArgs> OnAdOpening;

        // Callback fired when the user returns to the app after an ad click.
        event EventHandler<EventArgs> OnAdClosed;

        // Callback fired just before the application will go background due to an ad click.
        event EventHandler<EventArgs> OnAdLeavingApplication;

        // Creates an interstitial ad.
        void CreateInterstitialAd(string adUnitId);

        // Loads ad with targeting info specified in the AdRequest object.
        void LoadAd(AdRequest request);

        // Returns whether or not a previously requested ad has loaded.
        bool IsLoaded();

        // Shows the ad. This must be called once the ad has been received and before
        // using the StoreKit to buy a product from within the app.
        void ShowInterstitial();

        // Destroys the interstitial ad.
        void DestroyInterstitial();
    }
}
#endif
