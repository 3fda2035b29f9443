// Stands in for the ad network's platform client: no ad network can be reached here. An ad loads at once;
// an interstitial that is shown is opened and, as nothing here can tap it, closed at once. Each of these,
// and a destroyed banner, prints one line.
using System;
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    internal class AdNetworkClient : IGoogleMobileAdsBannerClient, IGoogleMobileAdsInterstitialClient
    {
        private readonly IAdListener listener;
        private string description;
        private bool loaded;

        public AdNetworkClient(IAdListener listener)
        {
            this.listener = listener;
        }

        public void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            description = "banner " + adUnitId + " (" + adSize.Width + "x" + adSize.Height + ", " + position + ")";
        }

        public void CreateInterstitialAd(string adUnitId)
        {
            description = "interstitial " + adUnitId;
        }

        public void LoadAd(AdRequest request)
        {
            loaded = true;
            Console.WriteLine("Ad: " + description + " loaded");
            listener.FireAdLoaded();
        }

        public bool IsLoaded()
        {
            return loaded;
        }

        public void ShowInterstitial()
        {
            loaded = false;
            Console.WriteLine("Ad: " + description + " shown and closed");
            listener.FireAdOpened();
            listener.FireAdClosing();
            listener.FireAdClosed();
        }

        // The banner shows on its own once loaded; here nothing is drawn.
        public void ShowBannerView()
        {
        }

        public void HideBannerView()
        {
        }

        public void DestroyBannerView()
        {
            loaded = false;
            Console.WriteLine("Ad: " + description + " destroyed");
        }

        public void DestroyInterstitial()
        {
            loaded = false;
        }
    }
}
