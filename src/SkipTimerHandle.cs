/*
 * Backs one shelf's skip-timer dialog. While enabled, the dialog sits under a temporary parent and
 * listens for the ad plugin's rewarded-video closed event. A finished video restores time, applies
 * the shelf's after-video price and time, advances the restock tutorial once and loads the next
 * ad.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class SkipTimerHandle : MonoBehaviour {

	public UnityRewardedVideoScript _rewardedVideoScript;

    public GameObject videoButton;
	public ShelfItem shelveItem;
	public GameObject videoBg;

	private int _PreviousSibilingIndex;
	private RectTransform _PanelRectTransform;
	public GameObject _skipTimerDialogTempParent;
	public GameObject _skipTimerDialogOrigParent;
	public LanletraPlugin _lanletraPlugin;

	void Awake(){
		// Needs an object tagged "LanletraPlugin" in the scene. Otherwise FindGameObjectWithTag
		// returns null and this line throws.
		_lanletraPlugin = GameObject.FindGameObjectWithTag ("LanletraPlugin").GetComponent<LanletraPlugin>();
	}

	void OnEnable(){
		_PanelRectTransform = GetComponent<RectTransform>();
		_PanelRectTransform.SetParent(_skipTimerDialogTempParent.transform);
		// The event is static, so the handler is removed both in OnDisable and in videoCompleted;
		// removing a handler that is no longer attached does nothing.
		LanletraPlugin.onRewardedVideoAdClosedEvent += videoCompleted;
	}

	public void videoFailed(){
		
	}

	public void videoCompleted(){

		Debug.Log ("Events onRewardedVideoAdClosedEvent from timer.......");
		LanletraPlugin.onRewardedVideoAdClosedEvent -= videoCompleted;
		// ShowRewardedAd set timeScale to 0 while the video played.
		Time.timeScale = 1;
		shelveItem.ResetTimeAndGoldCoins ();

		if(PlayerPrefs.GetInt("RestockItemTutorialStatus") == 1 && PlayerPrefs.GetInt("RestockItemStatus") == 0){
			PlayerPrefs.SetInt ("RestockItemStatus",1);
			RestockItemTutorial.Instance.restockTutorialBg.SetActive (false);
			CustomerController.Instance.ShowCustomerForRestockTutorial();
		}
		_rewardedVideoScript.LoadRewardVideoAd ();
    }

	void PlayItemAnimation(){
		SoundsManager.Instance.PlaySound (SoundsManager.GameSounds.BagInTrolly_SFX);
		_skipTimerDialogOrigParent.GetComponent<Animation> ().Play ("anim_show_restockItem");
	}

	public void SkipTimerThroughCoins(){
		// Charges the level's normal price from the shelf's table, not the price currently shown
		// on the shelf.
		StocksManager.Instance.UpdateGold (shelveItem.CoinsPerLevel[GameManager.Instance.GetCurrentLevel() - 1], false);
		GamePlayHeader.Instance.UpdateCashOnHeader ();
		Time.timeScale = 1;
		GameManager.GameStateEnum = GameManager.GameState.Running;
		videoBg.SetActive (false);
	}


	void OnDisable(){		

		// Returns the panel to its original parent, undoing the move made in OnEnable.
		_PanelRectTransform.SetParent(_skipTimerDialogOrigParent.transform);
		LanletraPlugin.onRewardedVideoAdClosedEvent -= videoCompleted;
		Debug.Log ("Events Removed from timer.......");
	}
}
