/*
 * Checks the Menu scene's scripts from outside. Each test opens Menu, sends player commands, then
 * asserts on PlayerPrefs, the current scene name, which objects are shown and what is printed.
 * PlayerPrefs and Screen are static, so their values carry from one test to the next.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;
using Xunit;

public class MenuTests : Scene
{
    [Fact]
    public void ChangeStoresTheLanguageAndOpensMenuAgain()
    {
        Open("Menu");
        var before = Find("ChangeLang");
        Do("click ChangeLang Change 1");
        Assert.Equal("es", PlayerPrefs.GetString("lang"));
        Assert.Equal(1, PlayerPrefs.GetInt("language"));
        Assert.Equal("Menu", Engine.Scene);
        // before == null holds because Load marks every old object destroyed and the overloaded ==
        // treats destroyed objects as null. A fresh ChangeLang is found in the rebuilt scene.
        Assert.True(before == null);
        Assert.NotNull(Find("ChangeLang"));
    }

    [Fact]
    public void TheVideoPlaysAndPausesAndContinueOpensUnited()
    {
        Open("Menu");
        var video = Get<VideoPlayer>("video");
        Do("click VideoTutorial Watch");
        Assert.True(video.isPlaying && !Shown("Win") && Shown("backBt"));
        Do("click VideoTutorial Back");
        Assert.True(!video.isPlaying && Shown("Win") && !Shown("backBt"));
        Do("click VideoTutorial Continue");
        Assert.Equal("United", Engine.Scene);
    }

    [Fact]
    public void TheLicenceWindowShowsWithoutAKeyAndAPastDateClearsTheKey()
    {
        Open("Menu");
        Assert.True(Shown("startWin"));
        PlayerPrefs.SetString("key", "abc");
        PlayerPrefs.SetInt("productId", 585);
        PlayerPrefs.SetString("date", "2020-01-01");
        // Opening again rebuilds the scene, so its scripts start over and meet these saved values.
        Open("Menu");
        Assert.Equal("", PlayerPrefs.GetString("key"));
        Assert.True(Shown("upgradeBt") && !Shown("ventana") && !Shown("startWin"));
    }

    [Fact]
    public void TheLicencePanelsOpenAndClose()
    {
        Open("Menu");
        Do("click LicenseManager Continue");
        Assert.False(Shown("startWin"));
        Do("click LicenseManager OpenNoLicence");
        Assert.True(Shown("LicenseManager/noLicence"));
        Do("click LicenseManager Open");
        Assert.True(Shown("startWin") && !Shown("LicenseManager/noLicence"));
        Do("click LicenseManager OpenNoLicence", "click LicenseManager CloseNoLicence", "click LicenseMini OpenNoLicence");
        Assert.True(!Shown("LicenseManager/noLicence") && Shown("LicenseMini/noLicence"));
        Do("click LicenseMini CloseNoLicence");
        Assert.False(Shown("LicenseMini/noLicence"));
        var plans = "OpenURL https://app.studio-app.example/plans/\n";
        Assert.Equal(plans + plans, Printed("click LicenseManager GetLicense", "click LicenseMini GetLicense"));
    }

    [Fact]
    public void AShortKeyShowsAnErrorForThreeSecondsAndSendsNothing()
    {
        Open("Menu");
        Do("type key abc", "click LicenseManager SendInfo");
        // Run(2.9) steps 145 frames of 0.02 seconds, just short of three seconds, so the error is
        // still up. The 0.2 more, or 10 frames, passes three seconds and hides ventana.
        Engine.Run(2.9f);
        Assert.Equal("Please enter a valid license key", Get<Text>("message").text);
        Assert.True(Shown("ventana"));
        Engine.Run(0.2f);
        Assert.False(Shown("ventana"));
    }

    [Fact]
    public void TheCanvasMatchesWidthOnWideScreensAndHeightOnTallOnes()
    {
        // Screen's fields are static and outlast the test, which is why the last line restores the
        // default 1920.
        Screen.height = 2340;
        Open("Menu");
        var scaler = Get<CanvasScaler>("Canvas");
        // With width 1080, a height of 2340 expects 1, which in a CanvasScaler means matching
        // height; a height of 1600 expects 0, matching width.
        Assert.Equal(1, scaler.matchWidthOrHeight);
        Screen.height = 1600;
        Engine.Frame();
        Assert.Equal(0, scaler.matchWidthOrHeight);
        Screen.height = 1920;
    }
}
