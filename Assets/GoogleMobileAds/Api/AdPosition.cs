namespace GoogleMobileAds.Api
{
    // Represents the location to place a banner ad on the screen.
    public enum AdPosition
    {
        Top,
        Bottom,
        TopLeft,
        TopRight,
        BottomLeft,
        BottomRight,
        Center
    };
}
