using UnityEngine;
using GoogleMobileAds.Api;
using GoogleMobileAds.Common;

/// <summary>
/// Loads an interstitial when the scene starts and shows it at game over. Instance is the one in
/// the current scene.
/// </summary>
public class adManager : MonoBehaviour
{
    public static adManager Instance;
    public string adUnitId;
    private IInterstitialClient interstitial;

    void Awake()
    {
        Instance = this;
    }

    public void LoadAd()
    {
        interstitial = new StandInInterstitialClient();
        interstitial.CreateInterstitialAd(adUnitId);
        interstitial.LoadAd(new AdRequest());
    }

    public void ShowAd()
    {
        if (interstitial.IsLoaded())
        {
            interstitial.ShowInterstitial();
        }
    }
}
