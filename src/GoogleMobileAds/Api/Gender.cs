namespace GoogleMobileAds.Api
{
    // Values for setting a request's Gender, optionally included in an AdRequest.
    public enum Gender
    {
        // Gender is unknown.
        Unknown,

        // Male.
        Male,

        // Female.
        Female
    }
}
