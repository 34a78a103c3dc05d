/*
 * Bridges the game to an Android Java plugin for ads and analytics. Awake creates the plugin
 * singleton, gives it this object's name as the callback target and the Unity activity as context,
 * then starts the features whose inspector flags are set. Game code calls the Load, Show and Hide
 * methods, which forward to the AdMob, RewardVideoAds and NativeAds helpers; the interstitial
 * methods and ShowNativeAd do nothing when the stored ShouldShowAds value is nonzero. The plugin
 * reports back through the public callback methods, each of which logs and raises a matching
 * static event. Shared state is the static pluginObject, which the helpers read, and the
 * rewarded-availability flag.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;

public class LanletraPlugin : MonoBehaviour {

    /// <summary>
    /// Events are static, so subscribers from any scene hear every callback and stay referenced
    /// until they unsubscribe; none of them carry arguments.
    /// </summary>
    public static event Action onPopulateAppInstallAdLoadedEvent;
    public static event Action onPopulateContentAdLoadedEvent;

    public static event Action onBannerAdClosedEvent;
    public static event Action onBannerAdFailedToLoadEvent;
    public static event Action onBannerAdLeftApplicationEvent;
    public static event Action onBannerAdOpenedEvent;
    public static event Action onBannerAdLoadedEvent;

    public static event Action onInterstitialAdClosedEvent;
    public static event Action onInterstitialAdFailedToLoadEvent;
    public static event Action onInterstitialAdLeftApplicationEvent;
    public static event Action onInterstitialAdOpenedEvent;
    public static event Action onInterstitialAdLoadedEvent;
    public static event Action onAdPausedEvent;
    public static event Action onAdResumedEvent;
    public static event Action onAdDestroyedEvent;

    public static event Action NativeonAdLoadedEvent;
    public static event Action NativeonAdFailedToLoadEvent;
    public static event Action NativeonAdOpenedEvent;
    public static event Action NativeonAdLeftApplicationEvent;
    public static event Action NativeonAdClosedEvent;

    public static event Action onRewardedVideoStartedEvent;
    public static event Action onRewardedVideoAdOpenedEvent;
    public static event Action onRewardedVideoAdLoadedEvent;
    public static event Action onRewardedVideoAdLeftApplicationEvent;
    public static event Action onRewardedVideoAdFailedToLoadEvent;
    public static event Action onRewardedVideoAdClosedEvent;
    public static event Action onRewardedEvent;

    /// <summary>
    /// Placements sent to the plugin for the banner and native ads, turned into decimal text by
    /// gravityToStringValue.
    /// </summary>
    public GRAVITY bannerGravity;
    public GRAVITY nativeGravity;

    /// <summary>
    /// The plugin receives the integer as decimal text: GRAVITY_BOTTOM (0x50) is sent as "80" and
    /// GRAVITY_TOP (0x30) as "48".
    /// </summary>
    public enum GRAVITY { GRAVITY_BOTTOM = 0x50, GRAVITY_TOP = 0x30 }

    public string AND_ADMOB_APP_ID = "YOUR_ADMOB_APP_ID";

    /// <summary>
    /// Unit IDs are chosen per screen: MM, Level and GO for interstitials, and LS, CoinStore and
    /// Restock for rewarded videos. Awake uses only the MM and LS ones; the others are used by the
    /// matching Load methods.
    /// </summary>
    public string AND_ADMOB_BANNER_ID = "YOUR_ADMOB_BANNER_ID";
    public string AND_ADMOB_INTERSTITIAL_ID_MM = "ca-app-pub-3940256099942544/1033173712";
    public string AND_ADMOB_INTERSTITIAL_ID_Level = "ca-app-pub-3940256099942544/1033173712";
    public string AND_ADMOB_INTERSTITIAL_ID_GO = "ca-app-pub-3940256099942544/1033173712";

    public string AND_ADMOB_REWARD_VIDEO_AD_ID_LS = "YOUR_ADMOB_REWARDED_ID";
    public string AND_ADMOB_REWARD_VIDEO_AD_ID_CoinStore = "YOUR_ADMOB_REWARDED_ID";
    public string AND_ADMOB_REWARD_VIDEO_AD_ID_Restock = "YOUR_ADMOB_REWARDED_ID";

    public string AND_ADMOB_NATIVE_AD_ID = "ca-app-pub-3940256099942544/2247696110";
    /// <summary>
    /// Width and height sent to the plugin as text: a size of (320, 50) is sent as "320" and "50".
    /// </summary>
    public Vector2 nativeAdSize;

    /// <summary>
    /// Set in Awake and read by the helper classes, since RewardVideoAds calls it directly. A
    /// helper call made before Awake has run would find it null.
    /// </summary>
    public static AndroidJavaObject pluginObject;
    public static AndroidJavaClass pluginClass;

    /// <summary>
    /// Inspector flags choose which features start. Awake checks the banner, MM interstitial, LS
    /// rewarded and native flags, while the GO and Level interstitial flags are checked only by
    /// their Load methods.
    /// </summary>
    public bool HAS_ADMOB_BANNER_AD;

    public bool HAS_ADMOB_INTERSTITIAL_AD_MM;
    public bool HAS_ADMOB_INTERSTITIAL_AD_Level;
    public bool HAS_ADMOB_INTERSTITIAL_AD_GO;

    public bool HAS_ADMOB_NATIVE_AD;

    public bool HAS_ADMOB_REWARD_VIDEO_AD_LS;
    public bool HAS_ADMOB_REWARD_VIDEO_AD_CoinStore;
    public bool HAS_ADMOB_REWARD_VIDEO_AD_Restock;

    public bool HAS_FIREBASE_ANALYTICS;

    /// <summary>
    /// Set true by onRewardedVideoAdLoaded and false by onRewarded; no other callback changes it.
    /// </summary>
    bool isRewardedAvailable;

    void Awake()
    {
        // Keeps this object alive across scene loads, so callbacks addressed by this object's name
        // still find a receiver.
        DontDestroyOnLoad(this.gameObject);

        pluginClass = new AndroidJavaClass("com.lanletra.ozianalyticsplugin.OZAnalytics");
        // The plugin is a singleton fetched through its static instance method; RewardVideoAds
        // sends all of its calls through this object.
        pluginObject = pluginClass.CallStatic<AndroidJavaObject>("instance");

		//setting GameObject Name where the Listener is attached
		pluginObject.Call("SetUnityCallbackListener", transform.name);

        AndroidJavaClass ajc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        // UnityPlayer.currentActivity is the running Unity activity, passed below as the plugin's
        // Android context.
        AndroidJavaObject unityActivity = ajc.GetStatic<AndroidJavaObject>("currentActivity");

		pluginObject.Call("setMainContext", unityActivity);
		//	Sending *string* value to the Plugin
		pluginObject.Call("setIsUnityBuild", "true");

		// The flags are read once, here in Awake, so setting one at runtime does not start that
		// feature later.
		if(HAS_FIREBASE_ANALYTICS)
			FirebaseAnalytics.Instance().InitializeFirebaseAnalytics();
        
        if(HAS_ADMOB_BANNER_AD)
            AdMob.Instance().InitializeFirebaseBannerAd(AND_ADMOB_BANNER_ID, AND_ADMOB_APP_ID, gravityToStringValue(bannerGravity));

        if(HAS_ADMOB_INTERSTITIAL_AD_MM)
            AdMob.Instance().InitializeFirebaseInterstitialAd(AND_ADMOB_INTERSTITIAL_ID_MM, AND_ADMOB_APP_ID);

        if(HAS_ADMOB_REWARD_VIDEO_AD_LS)
            RewardVideoAds.Instance().InitializeFirebaseRewardAds(AND_ADMOB_REWARD_VIDEO_AD_ID_LS, AND_ADMOB_APP_ID);

        // The size floats become text by concatenation with an empty string, and the gravity
        // becomes its decimal integer text.
        if (HAS_ADMOB_NATIVE_AD)
            NativeAds.Instance().InitializeFirebaseNativeAds(AND_ADMOB_NATIVE_AD_ID, AND_ADMOB_APP_ID, string.Empty + nativeAdSize.x, string.Empty + nativeAdSize.y, gravityToStringValue(nativeGravity));

    }

    public void logEvent(Hashtable parameter)
    {

    }


    public void RateUs() {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.shopgame&hl=en");
    }

    public void MoreFun() {
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Example%20Studio&hl=en");
    }

    /// <summary>
    /// Unlike the interstitial and native show methods, showing and hiding the banner is not gated
    /// by ShouldShowAds.
    /// </summary>
    public void ShowAdMobBanner() {  
        AdMob.Instance().ShowBannerAd();
    }


    public void HideAdMobBanner() {    
        AdMob.Instance().HideBannerAd();
    }

    //Banner Methods
    // ************* CALLBACK - START ******************
    public void onBannerAdClosed() {
        // Each callback checks for null before raising its event, because invoking an event with
        // no subscribers throws NullReferenceException.
        if(onBannerAdClosedEvent != null) {
            onBannerAdClosedEvent();
        }
        Debug.Log("***** UnitySendMessage ****** onBannerAdClosed");
    }

    /// <summary>
    /// The plugin's error string is not forwarded, so subscribers learn only that loading failed.
    /// </summary>
    public void onBannerAdFailedToLoad(string error) {
        if (onBannerAdFailedToLoadEvent != null) {
            onBannerAdFailedToLoadEvent();
        }
        Debug.Log("***** UnitySendMessage ****** onBannerAdFailedToLoad");
    }

    public void onBannerAdLeftApplication() {
        if(onBannerAdLeftApplicationEvent != null) {
            onBannerAdLeftApplicationEvent();
        }
        Debug.Log("***** UnitySendMessage ****** onBannerAdLeftApplication");
    }

    public void onBannerAdOpened()  {
        if(onBannerAdOpenedEvent != null) {
            onBannerAdOpenedEvent();
        }
        Debug.Log("***** UnitySendMessage ****** onBannerAdOpened");
    }

    /// <summary>
    /// This callback logs before raising its event, unlike the other banner callbacks, so the log
    /// line appears even if a subscriber throws.
    /// </summary>
    public void onBannerAdLoaded() {
        Debug.Log("***** UnitySendMessage ****** onBannerAdLoaded");
		if(onBannerAdLoadedEvent != null) {
			onBannerAdLoadedEvent();
		}
    }
    //Interstitial Methods
    public void LoadAdmobInterstitialGameOver()
    {
        // PlayerPrefs.GetInt returns 0 for a missing key. Ads therefore load on a fresh install
        // and stop once ShouldShowAds is stored as any nonzero value, such as 1.
        if (PlayerPrefs.GetInt("ShouldShowAds") == 0)
        {

            if (HAS_ADMOB_INTERSTITIAL_AD_GO)
            {
                // The plugin's interstitial initializer runs again with the game-over unit ID.
                // ShowAdMobInterstitial takes no ID, so which unit it shows depends on the last
                // initializer call.
                AdMob.Instance().InitializeFirebaseInterstitialAd(AND_ADMOB_INTERSTITIAL_ID_GO, AND_ADMOB_APP_ID);
            }
        }
    }
    public void LoadAdmobInterstitialMainMenu()
    {
        if (PlayerPrefs.GetInt("ShouldShowAds") == 0)
        {

            if (HAS_ADMOB_INTERSTITIAL_AD_MM)
            {
                AdMob.Instance().InitializeFirebaseInterstitialAd(AND_ADMOB_INTERSTITIAL_ID_MM, AND_ADMOB_APP_ID);
            }
        }
    }
    public void LoadAdmobInterstitialLevelSelection()
    {
        if (PlayerPrefs.GetInt("ShouldShowAds") == 0)
        {

            if (HAS_ADMOB_INTERSTITIAL_AD_Level)
            {
            
                AdMob.Instance().InitializeFirebaseInterstitialAd(AND_ADMOB_INTERSTITIAL_ID_Level, AND_ADMOB_APP_ID);
            }
        }
    }

    /// <summary>
    /// ShouldShowAds is checked again at show time, so an interstitial loaded before the value was
    /// set is still not shown.
    /// </summary>
    public void ShowAdMobInterstitial() {
       
        if(PlayerPrefs.GetInt("ShouldShowAds") == 0)
        {
            AdMob.Instance().ShowInterstitialAd();

        }
    }

    public void onInterstitialAdClosed() {
        if(onInterstitialAdClosedEvent != null) {
            onInterstitialAdClosedEvent();
        }
        Debug.Log("***** UnitySendMessage ****** onInterstitialAdClosed");
    }

    public void onInterstitialAdFailedToLoad(string error) {
        if (onInterstitialAdFailedToLoadEvent != null) {
            onInterstitialAdFailedToLoadEvent();
        }
        Debug.Log("***** UnitySendMessage ****** onInterstitialAdFailedToLoad");
    }

    public void onInterstitialAdLeftApplication() {
        if(onInterstitialAdLeftApplicationEvent != null) {
            onInterstitialAdLeftApplicationEvent();
        }
        Debug.Log("***** UnitySendMessage ****** onInterstitialAdLeftApplication");
    }

    public void onInterstitialAdOpened() {
        if (onInterstitialAdOpenedEvent != null) {
            onInterstitialAdOpenedEvent();
        }
        Debug.Log("***** UnitySendMessage ****** onInterstitialAdOpened");
    }

    public void onInterstitialAdLoaded() {
        if (onInterstitialAdLoadedEvent != null)
        {
            onInterstitialAdLoadedEvent();
        }
        Debug.Log("***** UnitySendMessage ****** onInterstitialAdLoaded");
    }

    public void onAdPaused() {
        if (onAdPausedEvent != null) {
            onAdPausedEvent();
        }
        Debug.Log("***** UnitySendMessage ****** onAdPaused");
    }

    public void onAdResumed() {
        if (onAdResumedEvent != null) {
            onAdResumedEvent();
        }
        Debug.Log("***** UnitySendMessage ****** onAdResumed");
    }

    public void onAdDestroyed()  {
        if (onAdDestroyedEvent != null) {
            onAdDestroyedEvent();
        }
        Debug.Log("***** UnitySendMessage ****** onAdDestroyed");
    }

    //RewardVideo Methods
    public void LoadRewardedVideoLS() {
        LoadRewardedVideoAd(AND_ADMOB_REWARD_VIDEO_AD_ID_LS);
    }
    public void LoadRewardedVideoCoinStore() {
        LoadRewardedVideoAd(AND_ADMOB_REWARD_VIDEO_AD_ID_CoinStore);
    }
    public void LoadRewardedVideoRestock() {
        LoadRewardedVideoAd(AND_ADMOB_REWARD_VIDEO_AD_ID_Restock);
    }

    /// <summary>
    /// Rewarded loads are not gated by ShouldShowAds or by the HAS_ flags; each wrapper above only
    /// picks the unit ID.
    /// </summary>
    public void LoadRewardedVideoAd(string adID)  {
        RewardVideoAds.Instance().LoadRewardedVideoAd(adID);
    }

    /// <summary>
    /// Returns the flag kept by the load and reward callbacks rather than asking the plugin.
    /// </summary>
    public bool isRewardedVideoAvailable()
    {
        return isRewardedAvailable;
    }
    /// <summary>
    /// RewardVideoAds logs the plugin's boolean result from the show call; that result does not
    /// reach callers or isRewardedAvailable.
    /// </summary>
    public void ShowRewardedVideo() {
        RewardVideoAds.Instance().ShowRewardAd();
    }

    /********** Callback Methods **********/
    public void onRewardedVideoAdLoaded() {
        Debug.Log("***** UnitySendMessage ****** onRewardedVideoAdLoaded");
        // The flag is set before the event is raised, so a subscriber that calls
        // isRewardedVideoAvailable already sees true.
        isRewardedAvailable = true;
        if (onRewardedVideoAdLoadedEvent != null) {
            onRewardedVideoAdLoadedEvent();
        }
    }

    public void onRewardedVideoAdOpened() {
        Debug.Log("***** UnitySendMessage ****** onRewardedVideoAdOpened");
        if(onRewardedVideoAdOpenedEvent != null) {
            onRewardedVideoAdOpenedEvent();
        }
    }

    public void onRewardedVideoStarted()  {
        Debug.Log("***** UnitySendMessage ****** onRewardedVideoStarted");
        if(onRewardedVideoStartedEvent != null) {
            onRewardedVideoStartedEvent();
        }
    }

    public void onRewardedVideoAdClosed()  {
        Debug.Log("***** UnitySendMessage ****** onRewardedVideoAdClosed");
        if(onRewardedVideoAdClosedEvent != null) {
            onRewardedVideoAdClosedEvent();
        }
    }

    public void onRewarded(string reward) {
        Debug.Log("***** UnitySendMessage ****** onRewarded");
        // The flag is cleared before the event is raised, so handlers that check availability see
        // false. The reward string is not passed on.
        isRewardedAvailable = false;
        if (onRewardedEvent != null) {
            onRewardedEvent();
        }
    }

    public void onRewardedVideoAdLeftApplication() {
        Debug.Log("***** UnitySendMessage ****** onRewardedVideoAdLeftApplication");
        if(onRewardedVideoAdLeftApplicationEvent != null) {
            onRewardedVideoAdLeftApplicationEvent();
        }
    }

    public void onRewardedVideoAdFailedToLoad(string errorCode)  {
        Debug.Log("***** UnitySendMessage ****** onRewardedVideoAdFailedToLoad");
        if(onRewardedVideoAdFailedToLoadEvent != null) {
            onRewardedVideoAdFailedToLoadEvent();
        }
    }
    //Misc Methods
    public void HideAllAds() {
    }

    //Native Ad
    public void ShowNativeAd() {
        // Only showing is gated by ShouldShowAds; the native ad itself was set up in Awake
        // whenever HAS_ADMOB_NATIVE_AD is set.
        if (PlayerPrefs.GetInt("ShouldShowAds") == 0)
        {
            NativeAds.Instance().ShowNativeAd();
        }
    }

    /// <summary>
    /// Hiding is not gated, so a native ad shown before ads were turned off can still be hidden.
    /// </summary>
    public void HideNativeAd() {
        NativeAds.Instance().HideNativeAd();
    }

    /************** CALLBACKs ****************/
    public void NativeonAdLoaded() {
        Debug.Log("***** UnitySendMessage ****** NativeonAdLoaded");
        if (NativeonAdLoadedEvent != null) {
            NativeonAdLoadedEvent();
        }
    }

    public void NativeonAdFailedToLoad(string errorCode) {
        Debug.Log("***** UnitySendMessage ****** NativeonAdFailedToLoad");
        if (NativeonAdFailedToLoadEvent != null) {
            NativeonAdFailedToLoadEvent();
        }
    }

    public void NativeonAdOpened() {
        Debug.Log("***** UnitySendMessage ****** NativeonAdOpened");
        if(NativeonAdOpenedEvent != null) {
            NativeonAdOpenedEvent();
        }
    }

    public void NativeonAdLeftApplication() {
        Debug.Log("***** UnitySendMessage ****** NativeonAdLeftApplication");
        if (NativeonAdLeftApplicationEvent != null) {
            NativeonAdLeftApplicationEvent();
        }
    }

    public void NativeonAdClosed() {
        Debug.Log("***** UnitySendMessage ****** NativeonAdClosed");
        if (NativeonAdClosedEvent != null) {
            NativeonAdClosedEvent();
        }
    }

    /// <summary>
    /// Returns the enum's integer as decimal text. A value outside the two named members, possible
    /// through a cast, returns null, and that null is passed on to the plugin.
    /// </summary>
    private string gravityToStringValue(GRAVITY gravity) {
        switch (gravity) {
            case GRAVITY.GRAVITY_TOP:
                return string.Empty + (int)GRAVITY.GRAVITY_TOP;

            case GRAVITY.GRAVITY_BOTTOM:
                return string.Empty + (int)GRAVITY.GRAVITY_BOTTOM;

            default:
                return null;
        }
    }
}
