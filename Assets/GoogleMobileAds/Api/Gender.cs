namespace GoogleMobileAds.Api
{
    // Specifies a person's gender. This is part of targeting information of an ad
    // request.
    public enum Gender
    {
        Unknown,
        Male,
        Female
    };
}
