/*
 * Bridges a native ad plugin, reached through LanletraPlugin.pluginObject, to a Unity UI canvas.
 * Instance() lazily creates one shared object, and SetCanvasObject must bind the canvas before
 * LoadAdContent writes the ad's texts, rating and images into it. ShowNativeAd and HideNativeAd
 * call the plugin on Android and record isShowAds, which LoadAdContent uses to set canvas
 * visibility. onPopulateAppInstallAdLoaded and onPopulateContentAdLoaded load content and then
 * raise their matching static events.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class NativeAds {

    /// <summary>
    /// The canvas root and the UI fields below are all set by SetCanvasObject from its named
    /// children.
    /// </summary>
    public Transform canvasObject;

    /// <summary>
    /// Encoded image bytes from the plugin, kept from the last LoadAdContent.
    /// </summary>
    private byte[] logoImageByteData;
    private byte[] backgroundImageByteData;

    public RawImage backgroundImage;
	public RawImage logoImage;
    public Text headlineText;
    public Text bodyText;
    public Text priceText;
    public Text storeText;
    public Text actionButtonText;
    public Image starRatingFilledImageObject;

    /// <summary>
    /// Changes only when Show or Hide actually reached the plugin on Android; LoadAdContent reads
    /// it.
    /// </summary>
    private bool isShowAds;
    private static NativeAds _instance;
    public static event Action onPopulateAppInstallAdLoadedEvent;
    public static event Action onPopulateContentAdLoadedEvent;

    void OnEnable() {

    }

    void OnDisable() {

    }
    /// <summary>
    /// Creates the shared object on the first call and returns that same object afterwards.
    /// </summary>
    public static NativeAds Instance() {
        if (_instance == null) {
            _instance = new NativeAds();
        }
        return _instance;
    }

    /// <summary>
    /// Checks for the shared object without creating it.
    /// </summary>
    public static bool hasInstance() {
        return _instance != null;
    }

    bool isAdLoaded;

    public void SetCanvasObject(GameObject _canvasObject) {
        canvasObject = _canvasObject.transform;

        // Each named child must exist directly under the canvas, or FindChild returns null and the
        // GetComponent call throws.
        backgroundImage = canvasObject.FindChild("BackgroundImage").GetComponent<RawImage>();
        logoImage = canvasObject.FindChild("ImageLogo").GetComponent<RawImage>();
        // The install button's label is read from its first child.
        actionButtonText = canvasObject.FindChild("NativeAdsInstallButton").GetChild(0).GetComponent<Text>();
        bodyText = canvasObject.FindChild("BodyText").GetComponent<Text>();
        headlineText = canvasObject.FindChild("HeadlineText").GetComponent<Text>();
        priceText = canvasObject.FindChild("PriceText").GetComponent<Text>();
        storeText = canvasObject.FindChild("StoreText").GetComponent<Text>();
        starRatingFilledImageObject = canvasObject.FindChild("StarRatingFilledObject").GetComponent<Image>();
    }

    public NativeAds InitializeFirebaseNativeAds(string adUnitId, string appID, string x, string y, string gravity)
    {
        if(Application.platform == RuntimePlatform.Android)
        {
            // Only Android reaches the plugin, but every platform still gets the shared instance
            // back.
            LanletraPlugin.pluginObject.Call("InitializeFirebaseNativeAds", adUnitId, appID, x, y, gravity);
        }
        return NativeAds.Instance(); 
    }

    public void ShowNativeAd()
    {
        if(Application.platform == RuntimePlatform.Android && LanletraPlugin.pluginObject != null)
        {
            LanletraPlugin.pluginObject.Call("ShowNativeAd", new object[] { });
            isShowAds = true;
        }
    }

    public void HideNativeAd()
    {
        if (Application.platform == RuntimePlatform.Android && LanletraPlugin.pluginObject != null)
        {
            LanletraPlugin.pluginObject.Call("HideNativeAd", new object[] { });
            isShowAds = false;
        }
    }

    public void LoadAdContent() {
		// No platform check here: pluginObject must be set and SetCanvasObject already called.
		bodyText.text = LanletraPlugin.pluginObject.Call<string>("getBodyText");
		headlineText.text = LanletraPlugin.pluginObject.Call<string>("getHeadLineText");
		actionButtonText.text = LanletraPlugin.pluginObject.Call<string>("getActionButtonText");
		priceText.text = LanletraPlugin.pluginObject.Call<string>("getPriceText");
		storeText.text = LanletraPlugin.pluginObject.Call<string>("getStoreText");
        Debug.Log("Start Value = "+LanletraPlugin.pluginObject.Call<float>("getStarRating"));
        // The rating is divided by 5 to fill the star image, so 4.5 becomes 0.9.
        starRatingFilledImageObject.fillAmount = LanletraPlugin.pluginObject.Call<float>("getStarRating")/5f;

        backgroundImageByteData = LanletraPlugin.pluginObject.Call<byte[]>("getBackgroundImageByteData");
        logoImageByteData = LanletraPlugin.pluginObject.Call<byte[]>("getImageByteData");

        // The 32x32 size is only a start; LoadImage resizes the texture to the decoded image.
        Texture2D tex = new Texture2D(32, 32);

        // Null or empty data keeps the previous image.
        if (backgroundImageByteData != null && backgroundImageByteData.Length > 0) {
            // The last ad's texture is released before the new one takes its place.
            UnityEngine.Object.Destroy(backgroundImage.texture);
            tex.LoadImage(backgroundImageByteData);
			backgroundImage.texture = tex;
            backgroundImage.SetNativeSize();
        }
        if (logoImageByteData != null && logoImageByteData.Length > 0) {
			UnityEngine.Object.Destroy(logoImage.texture);
			// A new texture is needed because tex may already be the background's texture.
			tex = new Texture2D(32, 32);
            tex.LoadImage(logoImageByteData);
			logoImage.texture = tex;
        }
       
			// Content loaded while hidden stays hidden until a later load after ShowNativeAd.
			canvasObject.gameObject.SetActive(isShowAds);

        isAdLoaded = true;
    }

    public void createNativeAdInstallButton(float posx,float posy){
		if(Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer){
			LanletraPlugin.pluginObject.Call("createNativeAdInstallButton",posx,posy);
		}
	}

	public void setNativeAdInstallButtonPosition(float posx,float posy){
		if(Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer){
			LanletraPlugin.pluginObject.Call("setNativeAdInstallButtonPosition",posx,posy);
		}
	}

    public void ActionButtonOnClick() {
        LanletraPlugin.pluginObject.Call("NativeAdsActionButtonOnClick");
    }

    public void RefreshAd() {
        LanletraPlugin.pluginObject.Call("RefreshNativeAd");
    }

    public void onPopulateAppInstallAdLoaded() {
        LoadAdContent();
        // Content is loaded before the event so subscribers see a filled canvas; the null check
        // covers having no subscribers.
        if (onPopulateAppInstallAdLoadedEvent != null) {
            onPopulateAppInstallAdLoadedEvent();
        }
    }

    public void onPopulateContentAdLoaded()
    {
        LoadAdContent();
        if(onPopulateContentAdLoadedEvent != null)
        {
            onPopulateContentAdLoadedEvent();
        }
    }
}
