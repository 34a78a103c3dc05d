/*
 * Button handlers for a test screen that forward to the LanletraPlugin ad calls for banners,
 * interstitials, native ads and rewarded videos. When no rewarded video is available, it shows a
 * toast text instead and clears it two seconds later.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class DemoScene : MonoBehaviour
{
    public LanletraPlugin ozplugin;
    public Text toastLabel;

    void Start()
    {

    }

    void Update()
    {

    }

    public void logEventBtnClick()
    {
    }

    public void showBanner()
    {
        ozplugin.ShowAdMobBanner();
    }

    public void hideBanner()
    {
        ozplugin.HideAdMobBanner();
    }

    public void rewardedVideoButton()
    {
        if (ozplugin.isRewardedVideoAvailable())
        {
            ozplugin.ShowRewardedVideo();
        }
        else
        {
            toastLabel.text = "Video not available";
            // Starting the coroutine by name needs the string to match the method name exactly.
            StartCoroutine("hideToasLabel");
        }
    }

    public void showInterstetial()
    {
        ozplugin.ShowAdMobInterstitial();
    }

    public void showNative()
    {
        ozplugin.ShowNativeAd();
    }

    public void hideNative()
    {
        ozplugin.HideNativeAd();
    }

    IEnumerator hideToasLabel()
    {
        yield return new WaitForSeconds(2);
        toastLabel.text = string.Empty;
    }


}
