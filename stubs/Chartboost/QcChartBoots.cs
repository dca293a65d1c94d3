// Stand-in for the Chartboost interstitial component: shows no ads, prints each call and keeps one cached interstitial.
using UnityEngine;

public class QcChartBoots : MonoBehaviour
{
    public static QcChartBoots Ins;

    bool cached;

    void Awake()
    {
        Ins = this;
    }

    public void getCacheInterstitial()
    {
        Debug.Log("Chartboost cache interstitial");
        cached = true;
    }

    public void CBshowInterstitial()
    {
        Debug.Log(cached ? "Chartboost show interstitial" : "Chartboost show interstitial: none cached");
        cached = false;
    }
}
