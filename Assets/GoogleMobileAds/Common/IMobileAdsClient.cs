/*
 * Contract for starting the mobile ads platform with an app id.
 */
namespace GoogleMobileAds.Common
{
    public interface IMobileAdsClient
    {
        //
        // General operations
        //

        void Initialize(string appId);
    }
}
