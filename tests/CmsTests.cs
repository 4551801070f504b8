/*
 * Checks the ZenvirixCMS bridge from both sides: tests call its methods directly and imitate the
 * native plugin's callbacks by sending messages to the object named ZenvirixCMS. ExampleHost
 * records what the plugin was asked to do, such as the banner in plugin.banner. Run commands like
 * value, action, scene and noplugin set up server values, actions, the current scene or a missing
 * plugin before a call. Most checks read the captured log, and TakeLog clears it so later
 * assertions see only new lines.
 */
using System;
using System.Linq;
using com.unity3d.player;
using UnityEngine;
using Xunit;

#pragma warning disable CS0612 // the deprecated calls are tested too

public class CmsTests : SceneTest
{
    static ZenvirixCMS Cms
    {
        get { return ZenvirixCMS.Instance; }
    }

    /// <summary>
    /// Delivers a message the same way the plugin's callbacks do, by naming the bridge object, a
    /// method and a string argument.
    /// </summary>
    static void Reply(string methodName, string message)
    {
        UnityPlayer.UnitySendMessage("ZenvirixCMS", methodName, message);
    }

    [Fact]
    public void StartUpNamesAndKeepsTheBridgeAndTheCmsIsReady()
    {
        GameObject bridge = GameObject.Find("ZenvirixCMS");

        Assert.Same(bridge.GetComponent<ZenvirixCMS>(), ZenvirixCMS.Instance);
        Assert.True(ZenvirixCMS.cmsReady);
        Assert.Contains("CMS je inicijalizovan :)", TakeLog());

        // Loading another scene removes the clock, but the bridge object survives as the same
        // instance.
        Application.LoadLevel("Other");

        Assert.Null(GameObject.Find("Clock"));
        Assert.Same(bridge, GameObject.Find("ZenvirixCMS"));
    }

    [Fact]
    public void OnlyTrueOrFalseChangesCmsReady()
    {
        // A reply that is neither true nor false leaves the flag as it was, whether true or false.
        Reply("onCMSReady", "maybe");

        Assert.True(ZenvirixCMS.cmsReady);

        Reply("onCMSReady", "false");
        Reply("onCMSReady", "maybe");

        Assert.False(ZenvirixCMS.cmsReady);
    }

    [Fact]
    public void BannerShowsWhenReadyInMainAndOnCall()
    {
        // At start-up in the main scene the banner is ready and already shown at the default
        // position banner.
        Assert.True(ZenvirixCMS.bannerReady);
        Assert.Equal("banner", ExampleHost.plugin.banner);

        Cms.HideBanner();

        Assert.Null(ExampleHost.plugin.banner);

        Cms.ShowBanner("top");
        // An Unavailable alert only logs; the banner shown just before stays.
        Reply("BannerAlert", "Unavailable");

        Assert.Equal("top", ExampleHost.plugin.banner);
        Assert.Equal("Banner unavailable!", TakeLog().Last());
    }

    [Fact]
    public void BannerReadyOutsideMainShowsNoBanner()
    {
        // Outside the main scene a Ready alert does not bring back a hidden banner.
        Run("scene Other", "HideBanner", "BannerAlert Ready");

        Assert.Null(ExampleHost.plugin.banner);
    }

    [Fact]
    public void ServerTimeIsLogged()
    {
        const string prefix = "Trenutno vreme na serveru je: ";

        Cms.GetCurrentTimeFromServer();

        // The text after the prefix must parse as a date; the range allows a second of clock skew
        // and a minute of delay.
        DateTime logged = DateTime.Parse(TakeLog().Last().Substring(prefix.Length));
        Assert.InRange((DateTime.Now - logged).TotalSeconds, -1, 60);
    }

    [Fact]
    public void ServerValueIsLogged()
    {
        Run("value monetize dailyReward 5");

        Cms.GetValueFromServer("monetize", "dailyReward");

        Assert.Equal("Procitana vrednost za option:monetize i field:dailyReward sa servera je: 5", TakeLog().Last());
    }

    [Fact]
    public void ActionIsCheckedAndRunsWithInputOffAndGivesItsReward()
    {
        // Registers showPopUp as an available action with a reward of 20.
        Run("action showPopUp 20");
        Cms.IsActionLoaded("showPopUp");
        Cms.IsActionLoaded("other");

        string[] checks = TakeLog();
        Assert.Contains("Action sa imenom: showPopUp je dostupan", checks);
        Assert.Contains("Action sa imenom: other nije dostupan", checks);

        Cms.StartCMSAction("showPopUp");

        // The action turns input off, grants its reward, then turns input back on, in that order.
        Assert.Equal(new[] { "Kliknut je StartCMSAction za showPopUp", "TurnOffUserInteraction", "Reward finnished Nagrade : 20", "TurnOnUserInteraction" }, TakeLog());
    }

    [Fact]
    public void RewardWithNoAmountLogsNoAmount()
    {
        Reply("RewardFinished", "");

        Assert.Equal("Reward finnished ", TakeLog().Last());
    }

    [Fact]
    public void DragIsIgnoredWhileUserInteractionIsOff()
    {
        // With input off the drag changes nothing; once input is back on, the same drag gives -90.
        Cms.TurnOffUserInteraction();
        Run("down 200 290", "move 300 200", "up");

        Assert.Equal(0, MoveHandsOnMouseDown.TOTAL_ROTATION);

        Cms.TurnOnUserInteraction();
        Run("down 200 290", "move 300 200", "up");

        Assert.Equal(-90, MoveHandsOnMouseDown.TOTAL_ROTATION);
    }

    [Fact]
    public void RemoveAdsHidesTheBannerForGood()
    {
        // After RemoveADs, a later ShowBanner shows nothing.
        Cms.RemoveADs();
        Cms.ShowBanner("banner");

        Assert.Null(ExampleHost.plugin.banner);
        Assert.Contains("Kliknut je RemoveADs", TakeLog());
    }

    [Fact]
    public void OldValueReadLogsTheServersValue()
    {
        // Uses the number-based calls: option 10, field 83, with a server value of 7.
        Run("value 10 83 7");

        Cms.SetOptionID(10);
        Cms.SetFieldID(83);
        Cms.GetValueFromServer();

        Assert.StartsWith("Procitana vrednost 1 sa servera je: 7 ", TakeLog().Last());
    }

    [Fact]
    public void VideoAndInterstitialAreReadyOnlyWhenTheServerHasTheirId()
    {
        // Id 3 is known with a reward of 15; the TakeLog call clears the setup lines.
        Run("action 3 15");
        TakeLog();

        Cms.IsVideoReady(3);
        Cms.IsVideoReady(4);
        Cms.IsInterstitialReady(3);
        Cms.IsInterstitialReady(4);
        Cms.ShowVideoAd(3);

        Assert.Equal(new[] { "VIDEO IS READY", "Video nije dostupan", "Interstitial sa ID-jem: 3 je dostupan", "Interstitial sa ID-jem: 4 nije dostupan", "TurnOffUserInteraction", "Reward finnished Nagrade : 15", "TurnOnUserInteraction" }, TakeLog());
    }

    [Fact]
    public void EveryCallLogsAnErrorWhenNoPluginIsReachable()
    {
        // With no plugin reachable, each of the 13 calls below must log the error once.
        Run("noplugin");
        TakeLog();

        Cms.ShowBanner("banner");
        Cms.HideBanner();
        Cms.GetCurrentTimeFromServer();
        Cms.StartCMSAction("showPopUp");
        Cms.IsActionLoaded("showPopUp");
        Cms.GetValueFromServer("monetize", "dailyReward");
        Cms.RemoveADs();
        Cms.ShowBanner(1);
        Cms.GetValueFromServer();
        Cms.GetValueFromServerWithValues(10, 83);
        Cms.IsVideoReady(3);
        Cms.IsInterstitialReady(3);
        Cms.ShowVideoAd(3);

        Assert.Equal(13, TakeLog().Count(line => line == "Error Contacting Android!"));
    }
}
