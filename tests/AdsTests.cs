using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class AdsTests : Play
{
    [Fact]
    public void J34_DemoSceneCallsReachThePluginAndItsCallbacksRaiseTheEvents()
    {
        var raised = new List<string>();
        LanletraPlugin.onBannerAdOpenedEvent += () => raised.Add("banner opened");
        LanletraPlugin.onBannerAdClosedEvent += () => raised.Add("banner closed");
        LanletraPlugin.onInterstitialAdClosedEvent += () => raised.Add("interstitial closed");
        LanletraPlugin.onRewardedEvent += () => raised.Add("rewarded");
        LanletraPlugin.onRewardedVideoAdClosedEvent += () => raised.Add("video closed");
        LanletraPlugin.NativeonAdOpenedEvent += () => raised.Add("native opened");

        LanletraPlugin plugin = GameObject.FindGameObjectWithTag("LanletraPlugin").GetComponent<LanletraPlugin>();
        DemoScene demo = new GameObject("DemoScene").AddComponent<DemoScene>();
        demo.ozplugin = plugin;
        demo.toastLabel = new GameObject("Toast").AddComponent<Text>();
        OZAnalytics ads = OZAnalytics.Current;
        Assert.Equal("LanletraPlugin", ads.listener);

        demo.showBanner();
        Engine.Step();
        demo.hideBanner();
        Engine.Step();
        demo.showInterstetial();
        Engine.Step();
        demo.showNative();
        Engine.Step();
        demo.hideNative();
        Engine.Step();
        Assert.Equal(new[] { "banner opened", "banner closed", "interstitial closed", "native opened" }, raised);

        plugin.LoadRewardedVideoLS();
        Engine.Step();
        Assert.True(plugin.isRewardedVideoAvailable());
        demo.rewardedVideoButton();
        Engine.Step();
        Assert.Equal(new[] { "rewarded", "video closed" }, raised.GetRange(4, 2));
        Assert.False(plugin.isRewardedVideoAvailable());

        ads.videoFills = false;
        plugin.LoadRewardedVideoLS();
        Engine.Step();
        demo.rewardedVideoButton();
        Assert.Equal("Video not available", demo.toastLabel.text);
        Wait(2.1f);
        Assert.Equal("", demo.toastLabel.text);
        Assert.Equal(1, ads.Count("showRewardVideoAd"));
    }
}
