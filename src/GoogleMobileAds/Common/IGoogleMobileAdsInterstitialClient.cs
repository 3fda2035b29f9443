using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// Call CreateInterstitialAd before loading or showing. IsLoaded reports whether LoadAd has
    /// produced an ad ready to show.
    /// </summary>
    internal interface IGoogleMobileAdsInterstitialClient
    {
        // Instantiates an interstitial ad with the specified ad unit ID. Always instantiate before
        // trying to show or load.
        void CreateInterstitialAd(string adUnitId);

        // Destroys the interstitial ad.
        void DestroyInterstitial();

        // Whether the ad is loaded.
        bool IsLoaded();

        // Loads the delegate with an ad.
        void LoadAd(AdRequest request);

        // Shows the interstitial ad.
        void ShowInterstitial();
    }
}
