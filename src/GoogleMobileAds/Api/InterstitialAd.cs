using GoogleMobileAds.Common;

namespace GoogleMobileAds.Api
{
    // A full-screen ad, shown between games once it has loaded.
    public class InterstitialAd : AdEvents
    {
        private IGoogleMobileAdsInterstitialClient client;

        // Creates the interstitial for the ad unit.
        public InterstitialAd(string adUnitId)
        {
            client = new AdNetworkClient(this);
            client.CreateInterstitialAd(adUnitId);
        }

        // Asks the ad network for an ad; AdLoaded or AdFailedToLoad tells the outcome.
        public void LoadAd(AdRequest request)
        {
            client.LoadAd(request);
        }

        // Whether an ad has loaded and waits to be shown.
        public bool IsLoaded()
        {
            return client.IsLoaded();
        }

        // Shows the loaded ad; AdOpened, then AdClosing and AdClosed follow.
        public void Show()
        {
            client.ShowInterstitial();
        }

        // Releases the interstitial; it can't be used again.
        public void Destroy()
        {
            client.DestroyInterstitial();
        }
    }
}
