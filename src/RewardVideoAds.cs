using UnityEngine;

/// <summary>
/// Thin wrapper over the rewarded video calls of the native plugin; every call needs
/// LanletraPlugin.Awake to have run first.
/// </summary>
public class RewardVideoAds : MonoBehaviour {
    private static RewardVideoAds _instance;

    public static RewardVideoAds Instance() {
        if (_instance == null)
        {
            // Built with new rather than AddComponent, so it has no GameObject and only serves as
            // a holder for these plugin calls.
            _instance = new RewardVideoAds();
        }
        return _instance;
    }

    public void InitializeFirebaseRewardAds(string adUnityId, string appID) {
        LanletraPlugin.pluginObject.Call("InitializeFirebaseRewardedVideoAds", adUnityId, appID);
    }

    public void ShowRewardAd() {
        Debug.Log(" **** UNITY ****   ShowRewardAd() ");
        // The showRewardVideoAd call runs while building the log text; its result is only logged.
        Debug.Log("**** UNITY ****  isRewardedAvailable" + LanletraPlugin.pluginObject.Call<bool>("showRewardVideoAd"));
    }

    public void LoadRewardedVideoAd(string adID)  {
        Debug.Log(" **** UNITY ****   LoadRewardedVideoAd() " + adID);
        LanletraPlugin.pluginObject.Call("loadRewardedVideoAd", adID);
    }
}
