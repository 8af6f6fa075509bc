namespace GoogleMobileAds.Api
{
    // Defines native ad types.
    public enum NativeAdType
    {
        CustomTemplate
    }  // enum NativeAdType
}
