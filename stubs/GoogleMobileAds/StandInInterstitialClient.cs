// A plain stand-in for the ad network's interstitial client: an ad is made ready on LoadAd and
// shown once, printed instead of drawn. It never fails to load.
using System;
using GoogleMobileAds.Api;
using UnityEngine;

#pragma warning disable CS0067 // the network's failures and leaving the app do not happen here

namespace GoogleMobileAds.Common
{
    public class StandInInterstitialClient : IInterstitialClient
    {
        string adUnitId;
        bool ready;

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<EventArgs> OnAdLeavingApplication;

        public void CreateInterstitialAd(string adUnitId) { this.adUnitId = adUnitId; }

        public void LoadAd(AdRequest request)
        {
            ready = true;
            OnAdLoaded?.Invoke(this, EventArgs.Empty);
        }

        public bool IsLoaded() { return ready; }

        public void ShowInterstitial()
        {
            if (!ready)
                return;
            ready = false;
            OnAdOpening?.Invoke(this, EventArgs.Empty);
            Debug.Log("[ad] interstitial " + adUnitId + " shown");
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }

        public void DestroyInterstitial() { ready = false; }
    }
}
