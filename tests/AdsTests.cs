/*
 * Runs the ad plugin's demo scene as the launch scene and checks both halves of each ad button.
 * One half is the call the button sends, found in the text Click returns. The other is the plugin
 * event its callback raises, caught by handlers added to the plugin's static events. The
 * rewarded-video part then checks that the one loaded video plays once and that a second tap only
 * shows a short-lived toast.
 */
using System.Collections.Generic;
using GamePlayer;
using UnityEngine;
using Xunit;

public class AdsTests : Play
{
    [Fact]
    public void J34_DemoSceneCallsReachThePluginAndItsCallbacksRaiseTheEvents()
    {
        // The player started as `-- DemoScene`: the plugin's own screen with its own plugin.
        Player.Launch("DemoScene");
        Assert.Equal("DemoScene", Engine.loadedScene);
        var raised = new List<string>();
        LanletraPlugin.onBannerAdOpenedEvent += () => raised.Add("banner opened");
        LanletraPlugin.onBannerAdClosedEvent += () => raised.Add("banner closed");
        LanletraPlugin.onInterstitialAdClosedEvent += () => raised.Add("interstitial closed");
        LanletraPlugin.onRewardedEvent += () => raised.Add("rewarded");
        LanletraPlugin.onRewardedVideoAdClosedEvent += () => raised.Add("video closed");
        LanletraPlugin.NativeonAdOpenedEvent += () => raised.Add("native opened");

        OZAnalytics ads = OZAnalytics.Current;
        Assert.Equal("LanletraPlugin", ads.listener);

        Assert.Contains("ad: ShowAdmobBannerAd", Click("ShowBanner"));
        Assert.Contains("ad: HideAdmobBannerAd", Click("HideBanner"));
        Click("ShowInterstitial");
        Click("ShowNative");
        Assert.Contains("ad: HideNativeAd", Click("HideNative"));
        Engine.Step();
        // Five clicks give four entries, because no handler was added for a native close and
        // HideNative raises none of the listed events.
        Assert.Equal(new[] { "banner opened", "banner closed", "interstitial closed", "native opened" }, raised);

        // The video the plugin's init loaded plays once; then there is none.
        Assert.Contains("ad: showRewardVideoAd", Click("RewardedVideo"));
        Engine.Step();
        Assert.Equal(new[] { "rewarded", "video closed" }, raised.GetRange(4, 2));
        Click("RewardedVideo");
        Assert.Contains("Toast: Video not available", Player.Show());
        Wait(2.1f);
        Assert.DoesNotContain("Toast", Player.Show());
        // The count is still one, so the second tap never reached the plugin.
        Assert.Equal(1, ads.Count("showRewardVideoAd"));
    }
}
