using System;

namespace GoogleMobileAds.Api
{
    // Event that occurs when an ad fails to load.
    public class AdFailedToLoadEventArgs : EventArgs
    {
        // Why the ad failed to load.
        public string Message { get; set; }
    }
}
