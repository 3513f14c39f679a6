/*
 * Initializes Unity Ads where the platform supports it and preloads an AdMob interstitial, which
 * serves as the fallback whenever a Unity ad can't be shown.
 */
using UnityEngine;
using UnityEngine.Advertisements;


public class adsManagerScript : MonoBehaviour {
    

    // Use this for initialization
    void Start () {
        unityAdsStartUp();
        AdmobAd.Instance().LoadInterstitialAd(true);
    }

    void unityAdsStartUp()
    {
        if (Advertisement.isSupported) { // If runtime platform is supported...
            Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID", false);
        }
        else {
            // On unsupported platforms an interstitial is shown at once and the next one is
            // loaded.
            AdmobAd.Instance().ShowInterstitialAd();
            AdmobAd.Instance().LoadInterstitialAd(true);
            Debug.Log("Platform not supported");
        }
    }

    public void unityVideoAds()
    {
        if (Advertisement.isReady())
        {
            Advertisement.Show();
        }
        else
        {
            admobADS();
        }
    }
    public void admobADS()
    {
        AdmobAd.Instance().ShowInterstitialAd();
        // Loads the next interstitial so a later call has one ready.
        AdmobAd.Instance().LoadInterstitialAd(true);
    }

    
}
