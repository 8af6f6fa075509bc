// A plain stand-in for the ad network's types that GoogleMobileAds.Common's interfaces name; the
// ad network cannot be had here.
using System;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
    }

    public class AdSize
    {
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
    }

    public class CustomNativeEventArgs : EventArgs
    {
    }
}
