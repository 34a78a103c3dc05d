/*
 * Runs the coin store screen. Each of the three buy buttons records the chosen offer and starts an
 * in-app purchase, and each matching callback credits cash and gold, saves ShouldShowAds, then
 * closes the store with animations. The watch-video button plays a rewarded video when the plugin
 * has one. Otherwise it shows a no-internet message briefly and afterwards pauses time again if
 * the store is still open. The component listens for the plugin's ad-closed event while enabled,
 * and the handler removes itself, so each subscription can grant the reward once.
 */
using UnityEngine;
using UnityEngine.UI;
public class CoinsStore : MonoBehaviour {
	public static CoinsStore Instance {get;private set;}
	public GameObject noCoinsAvailable;
	public Text noInternetText;
	private int rewardedCoins = 1;
	/// <summary>
	/// True while the store is closed. HideCoinStore sets it, the no-video branch of EarnCoins
	/// clears it, and UpdateTimeScale pauses time only while it is false.
	/// </summary>
	private bool coinstoredisabled =true;
	private bool isRewardedVideoAvailable;
	public int coinsOfferSelected;
	public LanletraPlugin _lanletraPlugin;
	
	void Awake()
	{
		// Requires an object tagged "LanletraPlugin" in the scene; without it this throws before
		// Start runs.
		_lanletraPlugin = GameObject.FindGameObjectWithTag("LanletraPlugin").GetComponent<LanletraPlugin>();
	}

	void Start () {
		Instance = this;
		noCoinsAvailable.SetActive(false);
		_lanletraPlugin.LoadRewardedVideoCoinStore();
		noInternetText.gameObject.SetActive(false);
	}


	public void BuyCoins()
	{
		SoundsManager.Instance.PlaySound(SoundsManager.GameSounds.Click_SFX);
		noCoinsAvailable.SetActive(false);
		coinsOfferSelected = 1;

		InAppStore inapp = new InAppStore();
		// No currency is granted here; the credit happens in BuyCoinsCallBack.
		inapp.purchaseInApp("cash_register_starterpack","GamePlay");
	}

	public void BuyCoinsSpecialOffer()
	{
		SoundsManager.Instance.PlaySound(SoundsManager.GameSounds.Click_SFX);
		coinsOfferSelected = 2;
		noCoinsAvailable.SetActive(false);
		
		InAppStore inapp = new InAppStore();

		inapp.purchaseInApp("cash_register_discountoffer","GamePlay");
	
	}

	public void BuyCoinsPremimOffer()
	{
		SoundsManager.Instance.PlaySound(SoundsManager.GameSounds.Click_SFX);
		coinsOfferSelected = 3;
		noCoinsAvailable.SetActive(false);
		
		InAppStore inapp = new InAppStore();

		inapp.purchaseInApp("cash_register_premiumoffer","GamePlay");
	
	}

	/// <summary>
	/// Credits 20000 cash and 50 gold and writes ShouldShowAds to disk at once with
	/// PlayerPrefs.Save. It then closes the store through the animated path.
	/// </summary>
	public void BuyCoinsCallBack()
	{
		StocksManager.Instance.UpdateCash(20000,true);
		StocksManager.Instance.UpdateGold (50, true);
		PlayerPrefs.SetInt("ShouldShowAds",1);
		PlayerPrefs.Save();
		ActivateStoreAfterInapp();
	
	}


	/// <summary>
	/// Same steps as BuyCoinsCallBack, with 40000 cash and 80 gold.
	/// </summary>
	public void BuyCoinsSpecialCallBack()
	{
		StocksManager.Instance.UpdateCash(40000,true);
		StocksManager.Instance.UpdateGold (80, true);
		PlayerPrefs.SetInt("ShouldShowAds",1);
		PlayerPrefs.Save();
		ActivateStoreAfterInapp();
	}

	/// <summary>
	/// Same steps as BuyCoinsCallBack, with 100000 cash and 200 gold.
	/// </summary>
	public void BuyCoinsPremiumCallBack()
	{
		StocksManager.Instance.UpdateCash(100000,true);
		StocksManager.Instance.UpdateGold (200, true);
		PlayerPrefs.SetInt("ShouldShowAds",1);
		PlayerPrefs.Save();
		ActivateStoreAfterInapp();
	}


	
	public void EarnCoins()
	{
		SoundsManager.Instance.PlaySound(SoundsManager.GameSounds.Play_SFX);
		
		
		if(_lanletraPlugin.isRewardedVideoAvailable())
		{
			_lanletraPlugin.ShowRewardedVideo();
		}
		else
		{
			coinstoredisabled=false;
			// Invoke delays run on scaled time, so time must be running for the one-second message
			// timer, and the 0.01 s one after it, to fire.
			Time.timeScale=1;
			noInternetText.gameObject.SetActive(true);
			Invoke ("HideInternetCheckerText",1);
		}

			
		
	}

	void HideInternetCheckerText()
	{
		
		noInternetText.gameObject.SetActive(false);
		Invoke ("UpdateTimeScale",0.01f);
	}

	void UpdateTimeScale()
	{
		// Skipped if HideCoinStore ran during the message, so closing the store then leaves time
		// running.
		if(!coinstoredisabled)
		{
			Time.timeScale=0;		
		}
	}

	
	public void HideCoinStore()
	{
		coinstoredisabled=true;
		// Unsubscribed before closing, so an ad that closes later grants no gold.
		LanletraPlugin.onRewardedVideoAdClosedEvent-=HandleonRewardedVideoReceivedRewardEvent;
		SoundsManager.Instance.PlaySound(SoundsManager.GameSounds.Cross_Btn_SFX);
		
		if(LevelSelection.Instance.onItemSToreFromMachineSelection)
		{
			LevelSelection.Instance.onItemSToreFromMachineSelection=false;
			GameManager.Instance.isLevelSucceed=false;
			noCoinsAvailable.SetActive(false);
			ActivateStore();
			GameStore.Instance.NavigateToLevelSelection();
		}
		else
		{
			GameManager.Instance.isLevelSucceed=true;
			noCoinsAvailable.SetActive(false);
			ActivateStore();
			_lanletraPlugin.LoadRewardedVideoRestock();	
			
		}
		
	}
	
	
	/// <summary>
	/// Purchase path: plays the gold and cash particles, refreshes the header cash 0.6 s later,
	/// resumes time and hides this object.
	/// </summary>
	private void ActivateStoreAfterInapp()
	{
		GameDialogs.Instance.shouldPurchased = false;
		GamePlayHeader.Instance.gameObject.SetActive(true);
		ParticlesHandler.Instance.playGoldAnimation();
		ParticlesHandler.Instance.playCashAnimation();
		Invoke("UpdateCashOnGameHeader", 0.6f);
		Time.timeScale = 1;
		gameObject.SetActive(false);
		
		if(!GameStore.Instance.onCoinStoreFromItemStore)
		{
			GamePlay.Instance.ActivateStore(false);
			
			
		}
	}
	
	void UpdateCashOnGameHeader()
	{
		GamePlayHeader.Instance.UpdateCashOnHeader();
	}
	
	private void ActivateStore()
	{
		GameDialogs.Instance.shouldPurchased = false;
		GamePlayHeader.Instance.gameObject.SetActive(true);
		Time.timeScale = 1;
		gameObject.SetActive(false);
		GamePlay.Instance.ActivateStore(false);
	}
	

	
	void OnEnable()
	{
		LanletraPlugin.onRewardedVideoAdClosedEvent +=HandleonRewardedVideoReceivedRewardEvent;
	}
	
	/// <summary>
	/// Bound to the ad-closed event. It unsubscribes first so one close grants rewardedCoins gold
	/// once, then refreshes the header and closes the store.
	/// </summary>
	void HandleonRewardedVideoReceivedRewardEvent ()
	{	
		LanletraPlugin.onRewardedVideoAdClosedEvent-=HandleonRewardedVideoReceivedRewardEvent;
		StocksManager.Instance.UpdateGold(rewardedCoins, true);
		GamePlayHeader.Instance.UpdateCashOnHeader();
		ActivateStore ();
	}
	
	void HandleonRewardedVideoLoadedEvent (string obj)
	{		
		isRewardedVideoAvailable = true;
	}
	
	
	void HandleonRewardedVideoFailedEvent (string obj)
	{		
	}
	
	
	void OnDisable()
	{
		LanletraPlugin.onRewardedVideoAdClosedEvent-=HandleonRewardedVideoReceivedRewardEvent;
	}
}
