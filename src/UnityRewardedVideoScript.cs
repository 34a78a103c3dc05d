/*
 * Wraps the ad plugin found by tag: it loads a rewarded video on Awake and, when one is ready,
 * shows it with game time frozen.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using System;


public class UnityRewardedVideoScript : MonoBehaviour {

	public event System.Action RewardedVideoCompleted;
	public event System.Action RewardedVideoFailed;
	public bool videoLoaded;

	public LanletraPlugin _lanletraPlugin;


	public string _gameId = "YOUR_GAME_ID";
	
	public string _zoneId = "rewardedVideoZone";

	void Awake(){

		_lanletraPlugin = GameObject.FindGameObjectWithTag ("LanletraPlugin").GetComponent<LanletraPlugin>();
		// Loading starts here so an ad can be ready before the first ShowRewardedAd.
		LoadRewardVideoAd();
	}

	// Use this for initialization
	void OnEnable () {	
	}

	
	void Start () {
	}


	void Update(){
	}

	public void LoadRewardVideoAd(){

		_lanletraPlugin.LoadRewardedVideoRestock ();
	}

	public void ShowRewardedAd()
	{

		if (_lanletraPlugin.isRewardedVideoAvailable()) {
						
			_lanletraPlugin.ShowRewardedVideo();
			// SkipTimerHandle.videoCompleted sets timeScale back to 1 after the video closes.
			Time.timeScale = 0;
		
		}
	}
	
	private void HandleShowResult (ShowResult result)
	{
	}

}
