/*
 * Contract for a platform interstitial client. CreateInterstitialAd sets up the ad for a unit id,
 * LoadAd fetches it, IsLoaded reports readiness, and ShowInterstitial displays it. Events report
 * loading, failure, opening, closing and leaving the app.
 */
using System;

using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    public interface IInterstitialClient
    {
        //
        // Interstitial callback events
        //

        event EventHandler<EventArgs> OnAdLoaded;

        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        event EventHandler<EventArgs> OnAdOpening;

        event EventHandler<EventArgs> OnAdClosed;

        event EventHandler<EventArgs> OnAdLeavingApplication;

        //
        // Interstitial operations
        //
        void CreateInterstitialAd(string adUnitId);

        void LoadAd(AdRequest request);

        bool IsLoaded();

        void ShowInterstitial();

        void DestroyInterstitial();
    }
}
