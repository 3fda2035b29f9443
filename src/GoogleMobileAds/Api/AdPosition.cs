namespace GoogleMobileAds.Api
{
    // Specifies where the adView will show up when created. Only rarely will this be used.
    public enum AdPosition
    {
        // Banner view appears at the top of the screen.
        Top,
        
        // Banner view appears at the bottom of the screen.
        Bottom
    }
}
