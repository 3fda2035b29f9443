using System;
using GoogleMobileAds.Common;

namespace GoogleMobileAds.Api
{
    // The ad events that BannerView and InterstitialAd raise when their client tells them, as IAdListener.
    public abstract class AdEvents : IAdListener
    {
        // Called when an ad is received and loaded.
        public event EventHandler<EventArgs> AdLoaded;

        // Called when an ad request failed.
        public event EventHandler<AdFailedToLoadEventArgs> AdFailedToLoad;

        // Called when an ad is opened.
        public event EventHandler<EventArgs> AdOpened;

        // Called when an ad is closing.
        public event EventHandler<EventArgs> AdClosing;

        // Called when the user returned from the app after an ad has been clicked.
        public event EventHandler<EventArgs> AdClosed;

        // Called when the user is going to leave the application after tapping an ad.
        public event EventHandler<EventArgs> AdLeftApplication;

        void IAdListener.FireAdLoaded()
        {
            Raise(AdLoaded, EventArgs.Empty);
        }

        void IAdListener.FireAdFailedToLoad(string message)
        {
            Raise(AdFailedToLoad, new AdFailedToLoadEventArgs { Message = message });
        }

        void IAdListener.FireAdOpened()
        {
            Raise(AdOpened, EventArgs.Empty);
        }

        void IAdListener.FireAdClosing()
        {
            Raise(AdClosing, EventArgs.Empty);
        }

        void IAdListener.FireAdClosed()
        {
            Raise(AdClosed, EventArgs.Empty);
        }

        void IAdListener.FireAdLeftApplication()
        {
            Raise(AdLeftApplication, EventArgs.Empty);
        }

        private void Raise<T>(EventHandler<T> handler, T args)
        {
            if (handler != null)
            {
                handler(this, args);
            }
        }
    }
}
