namespace GoogleMobileAds.Common
{
    /// <summary>
    /// These are callbacks for ad events. FireAdClosing is called while closing, and FireAdClosed
    /// when the user comes back after a click.
    /// </summary>
    internal interface IAdListener
    {
        // Called when an ad is received and loaded.
        void FireAdLoaded();

        // Called when an ad request failed.
        void FireAdFailedToLoad(string message);

        // Called when an ad is opened.
        void FireAdOpened();

        // Called when an ad is closing.
        void FireAdClosing();

        // Called when the user returned from the app after an ad has been clicked.
        void FireAdClosed();

        // Called when the user is going to leave the application after tapping an ad.
        void FireAdLeftApplication();
    }
}
