/*
 * Drives AdMob ads: a top-centred smart banner that is shown and removed on events, and an
 * interstitial that is kept preloaded. Awake initialises the SDK, subscribes to the KiwiCommon
 * events and loads the first interstitial. Closing an interstitial loads the next one, so a show
 * request usually finds one ready.
 */
using UnityEngine;
using System.Collections;

public class KiwiAOS_Admob : MonoBehaviour {


    GoogleMobileAdBanner banner = null;


    void Awake()
    {
        GoogleMobileAd.Init();

        EventManager.AddListener(KiwiCommon.EVENT.ShowBanner, ShowBanner);
        EventManager.AddListener(KiwiCommon.EVENT.RemoveBanner, RemoveBanner);
        EventManager.AddListener(KiwiCommon.EVENT.ShowInterstisialsBanner, ShowInterstisialsBanner);

        GoogleMobileAd.OnInterstitialClosed += LoadInterstitialAd;

        GoogleMobileAd.LoadInterstitialAd();
    }


    void Start () 
    {

	}

    void LoadInterstitialAd()
    {
        GoogleMobileAd.LoadInterstitialAd();
    }

    public void ShowInterstisialsBanner()
    {
        
        // If none is ready, the request only starts a load and shows nothing, so an ad appears
        // only on a later request.
        if (GoogleMobileAd.IsInterstitialReady)
        {
            GoogleMobileAd.ShowInterstitialAd();
        }
        else
        {
            GoogleMobileAd.LoadInterstitialAd();
        }
        
    }

    void MakeBanner()
    {
        banner = GoogleMobileAd.CreateAdBanner(TextAnchor.UpperCenter, GADBannerSize.SMART_BANNER);
        banner.ShowOnLoad = true;
    }


    void RemoveBanner()
    {
        if (banner != null)
        {
            GoogleMobileAd.DestroyBanner(banner.id);
        }
    }

    void ShowBanner()
    {
        StartCoroutine(IE_CheckBanner());
    }

    /// <summary>
    /// A banner that has not loaded or is not on screen is destroyed and recreated; a loaded,
    /// visible banner is left alone.
    /// </summary>
    IEnumerator IE_CheckBanner()
    {
        if (banner == null)
        {
            MakeBanner();
        }
        else if (banner.IsLoaded == false || banner.IsOnScreen == false)
        {
            GoogleMobileAd.DestroyBanner(banner.id);
            MakeBanner();
        }

        yield return null;
    }

}
