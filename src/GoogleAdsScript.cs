/*
 * Loads a bottom banner ad and a full-screen interstitial ad through the Google Mobile Ads API as
 * soon as the component wakes. Both are released when the object is destroyed or the app quits.
 * Callers use ShowInterstitial, which shows the interstitial only once it has loaded and reports
 * whether it did. Closing a shown interstitial reloads the first scene. Every other ad event
 * handler has an empty body.
 */
using UnityEngine;
using GoogleMobileAds.Api;
using System;


public class GoogleAdsScript : MonoBehaviour
{
    BannerView bannerView;
    InterstitialAd interstitial;

    void Awake()
    {
        if(bannerView != null){
			bannerView.Destroy ();
		}
        RequestBanner();
        if (interstitial != null)
        {
            interstitial.Destroy();
        }
       RequestInterstitial();
    }

    void Start(){
        
    }

    void OnDestroy()
    {
        if (bannerView != null)
        {
            bannerView.Destroy();
        }
        if (interstitial != null)
        {
            interstitial.Destroy();
        }
    }

    void OnApplicationQuit()
    {
        if (bannerView != null)
        {
            bannerView.Destroy();
        }
        if (interstitial != null)
        {
            interstitial.Destroy();
        }
    }

    private void RequestBanner()
    {
        string adUnitId = "YOUR_BANNER_AD_UNIT_ID";

        // The banner is built once. A later call while a banner exists loads nothing new.
        if (bannerView == null)
        {
            // Create a banner at the bottom of the screen.
            AdSize size = AdSize.Banner;
            // Wide screens get the larger Leaderboard size. For example, a 1080-pixel-wide screen
            // gets Leaderboard, while a 480-pixel-wide screen keeps the standard Banner.
            if (Screen.width > 700)
            {
                size = AdSize.Leaderboard;
            }
            bannerView = new BannerView(adUnitId, size, AdPosition.Bottom);

            // Register for ad events.
            bannerView.AdLoaded += HandleAdLoaded;
            bannerView.AdFailedToLoad += HandleAdFailedToLoad;
            bannerView.AdOpened += HandleAdOpened;
            bannerView.AdClosing += HandleAdClosing;
            bannerView.AdClosed += HandleAdClosed;
            bannerView.AdLeftApplication += HandleAdLeftApplication;

            // Load a banner ad.
            bannerView.LoadAd(createAdRequest());
        }
    }

    /// <summary>
    /// Unlike RequestBanner, this always creates and loads a new interstitial and replaces whatever
    /// the field held before.
    /// </summary>
    public void RequestInterstitial()
    {
        string adUnitId = "YOUR_INTERSTITIAL_AD_UNIT_ID";

        // Create a new InterstialAd object.
        interstitial = new InterstitialAd(adUnitId);

        // Register for ad events.
        interstitial.AdLoaded += HandleInterstitialLoaded;
        interstitial.AdFailedToLoad += HandleInterstitialFailedToLoad;
        interstitial.AdOpened += HandleInterstitialOpened;
        interstitial.AdClosing += HandleInterstitialClosing;
        interstitial.AdClosed += HandleInterstitialClosed;
        interstitial.AdLeftApplication += HandleInterstitialLeftApplication;

        // Load an interstitial ad.
        interstitial.LoadAd(createAdRequest());
    }

    // Returns a default ad request.
    private AdRequest createAdRequest()
    {
        return new AdRequest.Builder().Build();
    }

    /// <summary>
    /// Returns false without showing anything while the interstitial has not finished loading, so
    /// the caller can carry on without an ad.
    /// </summary>
    public bool ShowInterstitial() {
        if(interstitial.IsLoaded()) {
            interstitial.Show();
            return true;
        }

        return false;
    }


    #region Banner callback handlers
    /// <summary>
    /// These are attached in RequestBanner but have no body, so banner loads and failures get no
    /// reaction.
    /// </summary>
    public void HandleAdLoaded(object sender, EventArgs args)
    {        
    }

    public void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {        
    }

    public void HandleAdOpened(object sender, EventArgs args)
    {        
    }

    void HandleAdClosing(object sender, EventArgs args)
    {        
    }

    public void HandleAdClosed(object sender, EventArgs args)
    {        
    }

    public void HandleAdLeftApplication(object sender, EventArgs args)
    {        
    }
    #endregion

    #region Interstitial callback handlers

    public void HandleInterstitialLoaded(object sender, EventArgs args)
    {        
    }

    public void HandleInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {        
    }

    public void HandleInterstitialOpened(object sender, EventArgs args)
    {        
    }

    void HandleInterstitialClosing(object sender, EventArgs args)
    {        
    }

    public void HandleInterstitialClosed(object sender, EventArgs args)
    {
        // Index 0 is the first scene in the build, so dismissing the interstitial restarts play
        // from that scene.
        Application.LoadLevel(0);
    }

    public void HandleInterstitialLeftApplication(object sender, EventArgs args)
    {        
    }
    #endregion
}
