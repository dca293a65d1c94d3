// Stand-in for the AdMob Android plugin: shows no ads, prints each call and keeps one interstitial.
using UnityEngine;

public enum AdMobAndroidAd
{
    SMART_BANNER
}

public enum AdMobAdPlacement
{
    TOP_OF_SCREEN
}

public static class AdMobAndroid
{
    // Ad unit id of the interstitial loaded and not yet shown; null when none.
    static string interstitial;

    public static void createBanner(string adUnitId, AdMobAndroidAd type, AdMobAdPlacement placement)
    {
        Debug.Log("AdMob createBanner " + adUnitId + " " + type + " " + placement);
    }

    public static void hideBanner(bool shouldHide)
    {
        Debug.Log("AdMob hideBanner " + shouldHide);
    }

    public static void requestInterstital(string adUnitId)
    {
        Debug.Log("AdMob requestInterstital " + adUnitId);
        interstitial = adUnitId ?? "";
    }

    public static bool isInterstitalReady()
    {
        Debug.Log("AdMob isInterstitalReady " + (interstitial != null));
        return interstitial != null;
    }

    public static void displayInterstital()
    {
        Debug.Log(interstitial != null ? "AdMob displayInterstital shows " + interstitial : "AdMob displayInterstital: none loaded");
        interstitial = null;
    }
}
