// Stand-in for the AdMob plug-in: no ad network here; one interstitial is held once loaded, and
// showing it prints a line and uses it up.
using UnityEngine;

public class AdmobAd {
    static AdmobAd instance;
    bool loaded;

    public static AdmobAd Instance()
    {
        if (instance == null)
            instance = new AdmobAd();
        return instance;
    }

    public void LoadInterstitialAd(bool hidden) { loaded = true; }

    public void ShowInterstitialAd()
    {
        Debug.Log(loaded ? "AdMob: an interstitial ad showed" : "AdMob: no interstitial ad loaded");
        loaded = false;
    }
}
