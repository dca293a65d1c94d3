/*
 * Downloads a remote XML configuration on first launch and then whenever more than three days have
 * passed since the last attempt, and copies its app, store, notification and ad settings into
 * PlayerPrefs. Start chooses between fetching through SubmitAPI and skipping straight to ShowAds,
 * and both paths end by adding the notification component and logging an analytics screen. Ad
 * network keys are stored only when the fetched ads_version is higher than the remembered
 * ads_MaxVersion. ShowAdmobFull later reads the stored ads_type to choose between AdMob and the
 * QcChartBoots component.
 */
using System;
using System.Collections;
using System.Xml;
using UnityEngine;

public class API : MonoBehaviour
{
    private string url = "https://api.game-service.example/service/game/YOUR_APP_ID";
    /// <summary>
    /// Set in Awake to the last instance that woke, so other scripts can reach it without searching
    /// the scene.
    /// </summary>
    public static API api;

    /// <summary>
    /// Filled from the parsed XML in SubmitAPI, then written to PlayerPrefs under keys of the same
    /// names.
    /// </summary>
    string app_version;
    string app_url;
    string ads_version;
    string ads_type;
    string ads_name;

    string store;
    string appName;
    string package;
    string analytics;
    string notify_api;
    string notify_token;
    string popup_time;

    /// <summary>
    /// Ad network keys, persisted only when the ad version goes up.
    /// </summary>
    string chartboost_app_id;
    string chartboost_signature;
    string admob_banner;
    string admob_popup;

    string unity_ads_app_id;
    string unity_token;
    void Awake()
    {
        api = this;
    }

    void Start()
    {
        // An absent key reads as empty, so the first launch always fetches and stamps the current
        // time.
        string dateTimeCurrent = PlayerPrefs.GetString("DateTimeAffer");
        if (dateTimeCurrent == string.Empty)
        {
            PlayerPrefs.SetString("DateTimeAffer", DateTime.Now.ToString());
            StartCoroutine(SubmitAPI());
        }
        else
        {
            DateTime dateTime = Convert.ToDateTime(dateTimeCurrent);
            DateTime now = System.DateTime.Now;
            // Whole days, truncated: 3 days 23 hours gives 3, which is not greater than 3, so a
            // fetch happens only from the fourth full day on.
            int numberDay = (now - dateTime).Days;
            if (numberDay > 3)
            {
                // The timestamp is reset before the request runs, so a failed download also waits
                // out a full period.
                PlayerPrefs.SetString("DateTimeAffer", now.ToString());
                StartCoroutine(SubmitAPI());
            }
            else
                ShowAds();
        }
    }

    void CheckRequestData()
    {

    }
    IEnumerator SubmitAPI()
    {
        var www = new WWW(url);
        // Suspends the coroutine until the download finishes or fails.
        yield return www;
        // On a network error parsing is skipped, but the notification and analytics steps at the
        // end still run.
        if (!string.IsNullOrEmpty(www.error))
        {
            print("Error downloading: " + www.error);
        }
        else try
        {
            XmlDocument _doc = new XmlDocument();
            // With no resolver, external resources referenced by the document are not fetched.
            _doc.XmlResolver = null;
            _doc.LoadXml(www.text);
            // Children of the document's last node are read by position: the first holds the
            // version and ad choice, the second store and notification data, the third the
            // per-network ad sections. A missing node makes SelectSingleNode return null, so
            // InnerText throws into the catch before any PlayerPrefs write.
            XmlNodeList nodeList = _doc.LastChild.ChildNodes;

            XmlNode dataNode = nodeList[0];
            app_version = dataNode.SelectSingleNode("app_version").InnerText;
            app_url = dataNode.SelectSingleNode("app_url").InnerText;

            ads_version = dataNode.SelectSingleNode("ads_version").InnerText;
            ads_type = dataNode.SelectSingleNode("ads_type").InnerText;
            ads_name = dataNode.SelectSingleNode("ads_name").InnerText;

            dataNode = nodeList[1];
            store = dataNode.SelectSingleNode("store").InnerText;
            appName = dataNode.SelectSingleNode("name").InnerText;
            package = dataNode.SelectSingleNode("package").InnerText;
            analytics = dataNode.SelectSingleNode("analytics").InnerText;

            notify_api = dataNode.SelectSingleNode("notify_api").InnerText;
            notify_token = dataNode.SelectSingleNode("notify_token").InnerText;
            popup_time = dataNode.SelectSingleNode("popup_time").InnerText;

            dataNode = nodeList[2];
            XmlNode dataNodeAdmob = dataNode.SelectSingleNode("admob");
            XmlNode dataNodeChartBoost = dataNode.SelectSingleNode("chartboost");
            XmlNode dataUnityAds = dataNode.SelectSingleNode("unity_ads");

            admob_banner=dataNodeAdmob.SelectSingleNode("banner").InnerText;
            admob_popup = dataNodeAdmob.SelectSingleNode("popup").InnerText;

            chartboost_app_id = dataNodeChartBoost.SelectSingleNode("app_id").InnerText;
            chartboost_signature = dataNodeChartBoost.SelectSingleNode("signature").InnerText;

            unity_ads_app_id = dataUnityAds.SelectSingleNode("app_id").InnerText;
            unity_token = dataUnityAds.SelectSingleNode("token").InnerText;

            PlayerPrefs.SetString("app_version", app_version);
            PlayerPrefs.SetString("app_url", app_url);

            PlayerPrefs.SetString("ads_version", ads_version);
            PlayerPrefs.SetString("ads_type", ads_type);
            PlayerPrefs.SetString("ads_name", ads_name);

            PlayerPrefs.SetString("store", store);
            PlayerPrefs.SetString("appName", appName);
            PlayerPrefs.SetString("analytics", analytics);
            PlayerPrefs.SetString("package", package);

            PlayerPrefs.SetString("notify_api", notify_api);
            PlayerPrefs.SetString("notify_token", notify_token);
            PlayerPrefs.SetString("popup_time", popup_time);

            // Example: fetched "1.2" against a stored maximum of "1.1" gives 1.2 > 1.1, so the
            // keys are rewritten and the maximum becomes "1.2". With no maximum stored yet it
            // counts as 0. Text that is not a number throws into the catch after the plain
            // settings above are already saved.
            float adsVersion = float.Parse(PlayerPrefs.GetString("ads_version", "1"));
            float adsMaxVersion = float.Parse(PlayerPrefs.GetString("ads_MaxVersion", "0"));

            if(adsVersion>adsMaxVersion)
            {
                print("thay doi data");
                string adsversion = PlayerPrefs.GetString("ads_version", "1");

                PlayerPrefs.SetString("ads_MaxVersion", adsversion);
                PlayerPrefs.SetString("admob_banner", admob_banner);
                PlayerPrefs.SetString("admob_popup", admob_popup);

                PlayerPrefs.SetString("chartboost_app_id", chartboost_app_id);
                PlayerPrefs.SetString("chartboost_signature", chartboost_signature);

                PlayerPrefs.SetString("unity_ads_app_id", unity_ads_app_id);
                PlayerPrefs.SetString("unity_token", unity_token);
            }

        }//End else
        catch (Exception e)
        {
            // A document that cannot be read counts as a failed download.
            print("Error reading: " + e.Message);
        }

        // Runs after success, network error and parse error alike.
        PubNotification();
        GA();
    }

    /// <summary>
    /// Path taken when the fetch is skipped; it relies on whatever settings were stored earlier.
    /// </summary>
    void ShowAds()
    {
        PubNotification();
        GA();
    }
    public void PubNotification()
    {

        // Adds another component on each call; nothing checks for an existing one.
        gameObject.AddComponent<PubNotification>();
    }

    public void GA()
    {
        GoogleAnalytics.instance.LogScreen("API");
    }

    public void Ad_Ads()
    {
        // ManagerAds.Start then picks the banner network from the stored ads_type.
        gameObject.AddComponent<ManagerAds>();
    }

    public void ShowAdmobFull()
    {
        // "1", also the value when nothing is stored, selects AdMob; any other value goes to the
        // QcChartBoots path.
        string adsType = PlayerPrefs.GetString("ads_type", "1");
        if(adsType=="1")
        {
            // When nothing is loaded, a request with the stored popup id is sent and display is
            // attempted in the same call.
            if (!AdMobAndroid.isInterstitalReady())
            {
                AdMobAndroid.requestInterstital(PlayerPrefs.GetString("admob_popup"));
                AdMobAndroid.displayInterstital();
            }
            else
                AdMobAndroid.displayInterstital();
        }
        else
        {
            GameObject api = GameObject.Find("API");
            // Shows only if ManagerAds.Start has already attached QcChartBoots to the object named
            // "API".
            if (api.GetComponent<QcChartBoots>() != null)
            {
                QcChartBoots.Ins.getCacheInterstitial();
                QcChartBoots.Ins.CBshowInterstitial();
            }
        }
        
    }
}
