namespace GoogleMobileAds.Api
{
    // What is asked of the ad network when an ad loads. Made by its Builder.
    public class AdRequest
    {
        private AdRequest()
        {
        }

        public class Builder
        {
            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }
}
