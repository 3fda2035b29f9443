using GoogleMobileAds.Common;

namespace GoogleMobileAds.Api
{
    // A banner ad of a fixed size at the top or bottom of the screen.
    public class BannerView : AdEvents
    {
        private IGoogleMobileAdsBannerClient client;

        // Creates the banner for the ad unit; it shows once an ad has loaded.
        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            client = new AdNetworkClient(this);
            client.CreateBannerView(adUnitId, adSize, position);
        }

        // Asks the ad network for an ad; AdLoaded or AdFailedToLoad tells the outcome.
        public void LoadAd(AdRequest request)
        {
            client.LoadAd(request);
        }

        // Removes the banner; it can't be used again.
        public void Destroy()
        {
            client.DestroyBannerView();
        }
    }
}
