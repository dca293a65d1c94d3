/*
 * Tests the Home scene's settings download and the Popup1 offer list against the harness server.
 * Downloaded settings are written to PlayerPrefs under a DateTimeAffer stamp, and the stamp's age
 * decides whether Home downloads again. Offers are hidden once their ID is in listrated, and a
 * share offer pays only after its saved countdown has ended.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RemoteTests : GameTest
{
    [Fact]
    public void SettingsAreFetchedOnFirstStartCachedAndFetchedAgainAfterThreeDays()
    {
        Open("Home");
        Type("wait 0.1");
        Assert.Equal("30", PlayerPrefs.GetString("popup_time"));
        Assert.Equal("ca-app-pub-0000000000000000/1111111111", PlayerPrefs.GetString("admob_banner"));
        Assert.NotNull(GameObject.Find("API").GetComponent<PubNotification>());
        Assert.Contains("GoogleAnalytics LogScreen API", Printed);

        PlayerPrefs.SetString("popup_time", "cached");
        // A stamp 3 days old keeps the cached popup_time. One 5 days old downloads again, but the
        // locally set admob_banner is kept.
        PlayerPrefs.SetString("DateTimeAffer", DateTime.Now.AddDays(-3).ToString());
        Open("Home");
        Type("wait 0.1");
        Assert.Equal("cached", PlayerPrefs.GetString("popup_time"));
        Assert.NotNull(GameObject.Find("API").GetComponent<PubNotification>());

        PlayerPrefs.SetString("admob_banner", "kept");
        PlayerPrefs.SetString("DateTimeAffer", DateTime.Now.AddDays(-5).ToString());
        Open("Home");
        Type("wait 0.1");
        Assert.Equal("30", PlayerPrefs.GetString("popup_time"));
        Assert.Equal("kept", PlayerPrefs.GetString("admob_banner"));
    }

    [Fact]
    public void DownloadErrorIsPrintedAndNotificationsStartAnyway()
    {
        // Port 9 on localhost is unreachable. The host is restored before the asserts so later
        // facts use the server.
        Environment.SetEnvironmentVariable("WWW_HOST", "http://127.0.0.1:9");
        Open("Home");
        Type("wait 0.1");
        Environment.SetEnvironmentVariable("WWW_HOST", Server);
        Assert.Contains("Error downloading: ", Printed);
        // Nothing is stored on failure, yet notifications and the analytics screen log still
        // start.
        Assert.Equal("", PlayerPrefs.GetString("popup_time"));
        Assert.NotNull(GameObject.Find("API").GetComponent<PubNotification>());
        Assert.Contains("GoogleAnalytics LogScreen API", Printed);
    }

    static PopupItem Offer(string id)
    {
        // Finds an offer by ID among Contain's children. First throws if none matches, so hidden
        // offers must still exist as children.
        return GameObject.Find("Contain").transform.Cast<Transform>().Select(t => t.GetComponent<PopupItem>()).First(p => p.ID == id);
    }

    [Fact]
    public void OffersAreListedWithIconsAndRatedOnesHidden()
    {
        Open("Popup1");
        Type("wait 0.1");
        Assert.Equal(2, GameObject.Find("Contain").transform.childCount);
        Assert.Equal("Rate", Offer("rate1").transform.FindChild("Button").GetComponent<Image>().sprite.name);
        Assert.Equal(3, Offer("share1").Img.sprite.texture.width);
        Assert.Equal("+50", Offer("share1").PointView.text);

        // A rated ID hides its offer but keeps it in the list.
        PlayerPrefs.SetString("listrated", "rate1");
        Open("Popup1");
        Type("wait 0.1");
        Assert.False(Offer("rate1").gameObject.activeSelf);
        Assert.True(Offer("share1").gameObject.activeSelf);
    }

    [Fact]
    public void RateOfferOpensItsLinkHidesForGoodAndPays()
    {
        Open("Popup1");
        // The first Button is the rate offer's. It opens the store link, pays 100 coins, and
        // records rate1 in listrated.
        Type("wait 0.1", "click Button");
        Assert.Contains("OpenURL https://store.example/app", Printed);
        Assert.Equal(100, PlayerPrefs.GetInt("TotalCoin"));
        Assert.False(Offer("rate1").gameObject.activeSelf);
        Assert.Equal("rate1", PlayerPrefs.GetString("listrated"));
    }

    [Fact]
    public void ShareOfferSharesCountsDownAcrossRestartsAndPaysOncePerCountdown()
    {
        // With rate1 already rated, Button is the share offer's. Login and share pay 50 coins and
        // start a one-hour countdown, so a click 2 s later pays nothing and the timer reads
        // 0H59M57S.
        PlayerPrefs.SetString("listrated", "rate1");
        Open("Popup1");
        Type("wait 0.1", "click Button");
        Assert.Contains("FB.LogInWithReadPermissions public_profile,email,user_friends", Printed);
        Assert.Contains("FB.ShareLink https://share.example/game", Printed);
        Assert.Equal(50, PlayerPrefs.GetInt("TotalCoin"));
        Type("wait 2", "click Button");
        Assert.Equal(50, PlayerPrefs.GetInt("TotalCoin"));
        Assert.Equal("0H59M57S", Offer("share1").TimeView.text);

        // Reopening the scene keeps the countdown running, so nothing is paid.
        Open("Popup1");
        Type("wait 1.1", "click Button");
        Assert.True(Offer("share1").TimeView.gameObject.activeSelf);
        Assert.Equal(50, PlayerPrefs.GetInt("TotalCoin"));

        // A saved share stamp two hours old ends the countdown, so the next share pays again.
        PlayerPrefs.SetString("GameID=share1", "share1;" + DateTime.Now.AddHours(-2));
        Open("Popup1");
        Type("wait 0.1", "click Button");
        Assert.Equal(100, PlayerPrefs.GetInt("TotalCoin"));
    }

    [Fact]
    public void CloseGoesBackHome()
    {
        Open("Popup1");
        Type("click Close");
        // Close hides the banner and returns to Home.
        Assert.Contains("AdMob hideBanner False", Printed);
        Assert.Equal("Home", Engine.SceneName);
    }
}
