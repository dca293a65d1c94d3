/*
 * Drive the Home scene through typed clicks, keys and waits, then check the player prefs, sprites,
 * scene names and printed lines it leaves behind. Some tests reopen Home to show that a choice
 * survives a reload. Ad and Facebook tests set prefs or the platform before Open, because the
 * scene reads them as it starts.
 */
using System.Linq;
using Facebook.Unity;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class HomeTests : GameTest
{
    /// <summary>
    /// Throws a NullReferenceException when no object has that name, which fails the test.
    /// </summary>
    static Image Image(string name) { return GameObject.Find(name).GetComponent<Image>(); }

    [Fact]
    public void SoundButtonMutesAndQuitTurnsSoundBackOn()
    {
        Open("Home");
        Type("click Sound");
        Assert.Equal(1, PlayerPrefs.GetInt("Sound"));
        Assert.Equal("SoundOff", Image("Sound").sprite.name);
        Assert.True(AudioListener.pause);
        Open("Home");
        Assert.Equal("SoundOff", Image("Sound").sprite.name);
        Type("click Sound");
        Assert.False(AudioListener.pause);
        // The extra click mutes the sound again, setting Sound to 1, so the quit is what must
        // bring it back to 0.
        Type("click Sound", "quit");
        Assert.Equal(0, PlayerPrefs.GetInt("Sound"));
    }

    [Fact]
    public void PlayChristmasAndQuestOpenTheirScenes()
    {
        Open("Home");
        Type("click Play");
        Assert.Equal("Level", Engine.SceneName);
        // Version1 marks the first start as done, so the reset seen in
        // TheFirstStartResetsProgressOnce does not clear MaxMapPlayed.
        PlayerPrefs.SetInt("Version1", 1);
        PlayerPrefs.SetInt("MaxMapPlayed", 3);
        Open("Home");
        Type("click Christmas");
        // The Christmas button opens the map saved as MaxMapPlayed, 3 here, and shows its level
        // page.
        Assert.Equal(3, PageLevelScript.Instance._curMap);
        Assert.True(PageLevelScript.Instance.LevelPage.activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("ChristmasMode"));
        Open("Home");
        Type("click Quest");
        Assert.Equal("Popup1", Engine.SceneName);
        Assert.Contains("AdMob hideBanner True", Printed);
    }

    [Fact]
    public void EscapeAndQuitCallTheAndroidQuitAndThePopupAsksFirst()
    {
        Open("Home");
        Type("key Escape", "click Quit");
        // One quit call comes from Escape and one from the Quit button, so the count is 2.
        Assert.Equal(2, Printed.Split('\n').Count(l => l.Contains("com.unityengine.zhanghaz.Rise.oQuit()")));
        Assert.Null(GameObject.Find("Popup"));
        // Exit opens the popup and No closes it without quitting.
        Type("click Exit", "click No");
        Assert.Null(GameObject.Find("Popup"));
        // Rate calls the top-apps method and leaves the game running.
        Type("click Exit", "click Rate");
        Assert.Contains("com.unityengine.solrodor.Rise.oTopApps()", Printed);
        Assert.DoesNotContain("Application.Quit", Printed);
        Type("click Yes");
        Assert.Contains("Application.Quit", Printed);
        Assert.True(Engine.Quitted);
    }

    [Fact]
    public void PlayerStyleButtonsSaveTheStyleAndLightTheChosenOne()
    {
        Open("Home");
        Assert.Equal("StyleOn", Image("Style1").sprite.name);
        Type("click Style2");
        Assert.Equal(1, PlayerPrefs.GetInt("PlayerStyle"));
        Open("Home");
        Assert.Equal("StyleOff", Image("Style1").sprite.name);
        Assert.Equal("StyleOn", Image("Style2").sprite.name);
        Type("click Style1");
        Assert.Equal(0, PlayerPrefs.GetInt("PlayerStyle"));
    }

    [Fact]
    public void PathTargetLoopsAlongTheWaypoints()
    {
        Open("Home");
        Transform bird = GameObject.Find("Bird").transform;
        Type("wait 1");
        Vector3 lap = bird.position;
        Assert.NotEqual(0f, Vector3.Distance(lap, Vector3.zero));
        // The bird is back within 0.01 of where it was after 1 s once 4 more seconds pass, so one
        // lap takes 4 s or a part of it.
        Type("wait 4");
        Assert.True(Vector3.Distance(lap, bird.position) < 0.01f);
    }

    [Fact]
    public void DemoButtonsAndTheAdTimerCallTheFullScreenAd()
    {
        // Set before Open so the scene starts its ad timer at 1 s. The two buttons give two calls,
        // and the timer gives the third.
        PlayerPrefs.SetString("popup_time", "1");
        Open("Home");
        Type("click ShowQcFull", "click ShowQc");
        Assert.Equal(2, Printed.Split('\n').Count(l => l.Contains("com.unityengine.sample.Rise.oPopup()")));
        Type("wait 1");
        Assert.Equal(3, Printed.Split('\n').Count(l => l.Contains("com.unityengine.sample.Rise.oPopup()")));
    }

    [Fact]
    public void BannerOrChartboostByAdsTypeAndTheFullAdBranches()
    {
        PlayerPrefs.SetString("admob_banner", "banner-id");
        PlayerPrefs.SetString("admob_popup", "popup-id");
        Open("Home");
        Assert.Contains("AdMob createBanner banner-id", Printed);
        API.api.ShowAdmobFull();
        Assert.Contains("AdMob requestInterstital popup-id", Printed);
        Assert.Contains("AdMob displayInterstital shows popup-id", Printed);

        // With ads_type 2, the API object gets a QcChartBoots component and the full ad goes
        // through Chartboost.
        PlayerPrefs.SetString("ads_type", "2");
        Open("Home");
        Assert.NotNull(GameObject.Find("API").GetComponent<QcChartBoots>());
        API.api.ShowAdmobFull();
        Assert.Contains("Chartboost show interstitial", Printed);
    }

    [Fact]
    public void FacebookStartsOnAndroidOnlyAndAsksForTheAppLinkOnceLoaded()
    {
        // The platform is WindowsPlayer only while Home opens. Clearing it makes
        // Application.platform fall back to Android for the second Open.
        System.Environment.SetEnvironmentVariable("UNITY_PLATFORM", "WindowsPlayer");
        Open("Home");
        System.Environment.SetEnvironmentVariable("UNITY_PLATFORM", null);
        Assert.DoesNotContain("FB.", Printed);
        // Set through reflection so the next Open starts Facebook again.
        typeof(FB).GetProperty("IsInitialized").SetValue(null, false);
        Open("Home");
        Type("wait 0.1");
        Assert.True(FB.IsInitialized);
        Assert.Contains("FB.ActivateApp", Printed);
        Assert.Contains("FB.GetAppLink", Printed);
        Assert.DoesNotContain("refused", Printed);
    }
}
