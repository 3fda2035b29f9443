namespace GoogleMobileAds.Api
{
    // The size of a banner, in density-independent pixels.
    public class AdSize
    {
        // Standard banner for phones.
        public static readonly AdSize Banner = new AdSize(320, 50);

        // IAB leaderboard, for tablets.
        public static readonly AdSize Leaderboard = new AdSize(728, 90);

        public AdSize(int width, int height)
        {
            Width = width;
            Height = height;
        }

        public int Width { get; private set; }

        public int Height { get; private set; }
    }
}
