/*
 * Contract for a platform native express ad view, shaped like the banner client. A view is created
 * at a preset AdPosition or at x, y, and LoadAd fetches its content. Show, hide and destroy manage
 * the view, while five events report loading, failure, opening, closing and leaving the app.
 */
using System;

using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    public interface INativeExpressAdClient
    {
        //
        // Native Express Ad callback events
        //

        event EventHandler<EventArgs> OnAdLoaded;

        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        event EventHandler<EventArgs> OnAdOpening;

        event EventHandler<EventArgs> OnAdClosed;

        event EventHandler<EventArgs> OnAdLeavingApplication;

        //
        // Native Express Ad operations
        //
        void CreateNativeExpressAdView(string adUnitId, AdSize adSize,
                                       AdPosition position);

        void CreateNativeExpressAdView(string adUnitId, AdSize adSize, int x,
                                       int y);

        void LoadAd(AdRequest request);

        void ShowNativeExpressAdView();

        void HideNativeExpressAdView();

        void DestroyNativeExpressAdView();
    }
}
