// Stand-in for the Android ad and analytics plugin that LanletraPlugin reaches as the Java class
// com.lanletra.ozianalyticsplugin.OZAnalytics (an outside service: a plain stand-in). Written from
// the calls the scripts make. It keeps every call, remembers the listener object named by
// SetUnityCallbackListener and calls it back by message on the next frame, as the plugin does: loads answer with
// their loaded callbacks (the rewarded video's init loads one too), shows with opened (and
// rewarded) and closed, and the native ad's getters answer its test ad.
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;

public class OZAnalytics : AndroidJavaObject
{
    public const string JavaClass = "com.lanletra.ozianalyticsplugin.OZAnalytics";
    public static OZAnalytics Current = new OZAnalytics();

    /// <summary>Every call received: the method name, then its arguments.</summary>
    public readonly List<string> calls = new List<string>();
    public string listener;
    /// <summary>Whether a rewarded video can be had; a test may take it away.</summary>
    public bool videoFills = true;
    bool videoLoaded, interstitialLoaded, nativeLoaded;

    OZAnalytics() : base(JavaClass) { }

    [ModuleInitializer]
    internal static void Register()
    {
        AndroidJavaClass.Register(JavaClass, (method, args) => method == "instance" ? Current : null);
    }

    /// <summary>A new plugin, as at a new launch.</summary>
    public static void Reset() { Current = new OZAnalytics(); }

    public int Count(string method) { return calls.FindAll(c => c == method || c.StartsWith(method + " ")).Count; }

    /// <summary>Like UnitySendMessage: the message reaches the listener object on the next frame.</summary>
    void Send(string method, object arg = null)
    {
        string to = listener;
        Engine.Later(() =>
        {
            GameObject target = to == null ? null : GameObject.Find(to);
            if (target != null) target.SendMessage(method, arg);
        });
    }

    protected override object Invoke(string method, object[] args)
    {
        calls.Add(args.Length == 0 ? method : method + " " + string.Join(" ", System.Array.ConvertAll(args, a => a + "")));
        switch (method)
        {
            case "SetUnityCallbackListener": listener = (string)args[0]; break;
            case "InitializeFirebaseBannerAd": Send("onBannerAdLoaded"); break;
            case "ShowAdmobBannerAd": Send("onBannerAdOpened"); break;
            case "HideAdmobBannerAd": Send("onBannerAdClosed"); break;
            case "InitializeFirebaseInterstitialAd": interstitialLoaded = true; Send("onInterstitialAdLoaded"); break;
            case "ShowAdMobInterstitialAd":
                if (!interstitialLoaded) { Send("onInterstitialAdFailedToLoad", "not loaded"); break; }
                interstitialLoaded = false;
                Send("onInterstitialAdOpened");
                Send("onInterstitialAdClosed");
                break;
            case "InitializeFirebaseRewardedVideoAds":
            case "loadRewardedVideoAd":
                videoLoaded = videoFills;
                if (videoLoaded) Send("onRewardedVideoAdLoaded"); else Send("onRewardedVideoAdFailedToLoad", "3");
                break;
            case "showRewardVideoAd":
                if (!videoLoaded) return false;
                videoLoaded = false;
                Send("onRewardedVideoAdOpened");
                Send("onRewardedVideoStarted");
                Send("onRewarded", "1");
                Send("onRewardedVideoAdClosed");
                return true;
            case "InitializeFirebaseNativeAds":
            case "RefreshNativeAd": nativeLoaded = true; Send("NativeonAdLoaded"); break;
            case "ShowNativeAd": if (nativeLoaded) Send("NativeonAdOpened"); break;
            case "HideNativeAd": Send("NativeonAdClosed"); break;
            case "NativeAdsActionButtonOnClick": Send("NativeonAdLeftApplication"); break;
            case "getBodyText": return "Test ad body";
            case "getHeadLineText": return "Test Ad";
            case "getActionButtonText": return "Install";
            case "getPriceText": return "Free";
            case "getStoreText": return "Store";
            case "getStarRating": return 4.5f;
            case "getBackgroundImageByteData":
            case "getImageByteData": return new byte[0];
        }
        return null;
    }
}
