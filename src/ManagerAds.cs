/*
 * On Start, the stored ads_type decides the ad setup: "1" creates an AdMob smart banner at the top
 * using the stored banner id or the fallback, and any other value adds QcChartBoots to the object
 * named "API". Both static show methods make an identical static call on the same Android class,
 * whatever the ad type.
 */
using UnityEngine;

public class ManagerAds : MonoBehaviour {
    public static ManagerAds managerAds;
    string BannerDefault = "ca-app-pub-0000000000000000/0000000000";
	// Use this for initialization
    void Awake()
    {
        managerAds = this;
    }
	void Start () {
        string ads_type = PlayerPrefs.GetString("ads_type", "1");
        if(ads_type=="1")
        {
            AdMobAndroid.createBanner(PlayerPrefs.GetString("admob_banner", BannerDefault), AdMobAndroidAd.SMART_BANNER, AdMobAdPlacement.TOP_OF_SCREEN);
        }
        else
        {
            GameObject api = GameObject.Find("API");
            api.AddComponent<QcChartBoots>();
        }
	}

    public static void ShowAdmobFull()
    {
        AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unityengine.sample.Rise");
        cls_UnityPlayer.CallStatic("oPopup");
        
    }

    public static void ShowQcChartBoots()
    {
        AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unityengine.sample.Rise");
        cls_UnityPlayer.CallStatic("oPopup");
    }
}
