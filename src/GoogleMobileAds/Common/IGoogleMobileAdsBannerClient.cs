using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// This is a platform banner client. CreateBannerView sets the unit, size and position that the
    /// later load, show, hide and destroy calls act on.
    /// </summary>
    internal interface IGoogleMobileAdsBannerClient
    {
        // Creates a banner view. Can be SmartBanner, MediumRectangle, or Leaderboard (IAB standard
        // banner size for tablets).
        void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position);

        // Loads an ad.
        void LoadAd(AdRequest request);

        // Shows the banner on screen.
        void ShowBannerView();

        // Hides the banner on screen.
        void HideBannerView();

        // Destroys the banner.
        void DestroyBannerView();
    }
}
