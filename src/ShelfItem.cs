/*
 * Extends a stock item with its shelf display: a sprite swapped between stocked and empty, a unit
 * count label, a restock timer and the coin price to skip that timer. The base Start sets the
 * stock for the level, and the overrides below redraw the shelf after each change. Restock refills
 * the shelf and is reached either from the timer's finished event or from a coin purchase. Levels
 * are 1-based, so every per-level array is read at level minus one.
 */
using UnityEngine;
using UnityEngine.UI; // Required when Using UI elements.
using System;

[System.Serializable]
public class ShelfItem : StockItem {
	public Image _ShelfItemImage; // Getting Reference to od Image
	public Text _textCount;
	public Sprite _StockedSprite;
	public Sprite _StockedEmptySprite;
	public GTimer _gTimer; // Getting Reference to od Timer
	public Button _RestockButton;

	public Text timeText;
	public Text coinsText;
	public float _RestockTime = 4;
	public GameObject  skipTimerDialog;

	/// <summary>
	/// The timer's finished event is subscribed here and removed in OnDisable, so a disabled shelf
	/// does not restock when its timer ends.
	/// </summary>
	void OnEnable(){		
		_gTimer.TimerFinished += TimerEndedForRestock;

		int level = GameManager.Instance.GetCurrentLevel() - 1;
		coinsText.text = "" + CoinsPerLevel [level];


	}

	// Use this for initialization
	void Start () {		
		base.Start ();
		UpdateGraphics ();

		int level = GameManager.Instance.GetCurrentLevel() - 1;
		float time= TimePerLevel [level];
		// The cast applies to time before dividing, so 125.7 seconds becomes 125, which gives 2
		// minutes, 5 seconds and the label " 2m 5s ".
		int minutes = (int)time / 60;
		int seconds = (int)time % 60;
		//Setting Timer
		_gTimer.SetTimer (time);
		_RestockTime = time;
		skipTimerDialog.SetActive (false);
		_gTimer.gameObject.SetActive (false);

		timeText.text = string.Format(" {0:0}m {1:0}s ", minutes, seconds);
		coinsText.text = "" + CoinsPerLevel [level];

	}
	
	// Update is called once per frame
	void Update () {
	}

	public override void DecreaseItem (int _NoOfItemsToDecrease)
	{
		base.DecreaseItem(_NoOfItemsToDecrease);
		UpdateGraphics ();
		if (_InStockUnits < 0) {
			_InStockUnits = 0;
		}

		// The restock button appears only for an empty shelf from level 8 on, and only once the
		// restock tutorial status has been saved as 1.
		if (_InStockUnits == 0 && GameManager.Instance.GetCurrentLevel() > 7 && PlayerPrefs.GetInt("RestockItemTutorialStatus") == 1) {
			stockEmpty ();
		}
	}


	public override void IncreaseItem (int _NoOfItemsToIncrease)
	{
		base.IncreaseItem (_NoOfItemsToIncrease);
		UpdateGraphics ();
	}


	public void Restock(){
		
		base.Restock ();
		UpdateGraphics ();
		// A restocked shelf shows its normal skip price again.
		coinsText.text = "" + CoinsPerLevel [GameManager.Instance.GetCurrentLevel() - 1];
		PlayItemAnimation ();

		//Restock Item
		if(PlayerPrefs.GetInt("RestockItemTutorialStatus") == 1 && PlayerPrefs.GetInt("RestockItemStatus") == 0){
			PlayerPrefs.SetInt ("RestockItemStatus",1);
			RestockItemTutorial.Instance.restockTutorialBg.SetActive (false);
			CustomerController.Instance.ShowCustomerForRestockTutorial();
			RestockItemTutorial.Instance.ResumeGamePlay();
		}
	}

	/// <summary>
	/// Shows the timer and counts down m_delay seconds; when it ends, TimerEndedForRestock hides
	/// the timer and restocks the shelf.
	/// </summary>
	public void RestockWithTimer(float m_delay){
		_gTimer.gameObject.SetActive (true);
		_gTimer.StartTimer (m_delay);
		_gTimer.TimerEnabled =  true;
	}

	public void RestockWithTimer(){

		RestockWithTimer (_RestockTime);
	}

	void ChangeShelfItemState(ShelfItemState m_state){
		if (m_state == ShelfItemState.empty) {		
			_ShelfItemImage.sprite = _StockedEmptySprite;
		}
		if (m_state == ShelfItemState.stocked) {		
			_ShelfItemImage.sprite = _StockedSprite;
		}
	}

	void UpdateGraphics(){		
		if (_InStockUnits > 0) {		
			ChangeShelfItemState (ShelfItemState.stocked);
		} else {		
			ChangeShelfItemState (ShelfItemState.empty);
		}
		// The count label is optional; without one, only the sprite changes.
		if (_textCount) {		
			_textCount.text = _InStockUnits.ToString ();
		}
	}

	void  stockEmpty()
	{
		_RestockButton.gameObject.SetActive (true);
	}

	void TimerEndedForRestock(){
		_gTimer.gameObject.SetActive (false);
		Restock();
	}

	void OnDisable(){	
		_gTimer.TimerFinished -= TimerEndedForRestock;
	}

	public void SkipTimerWithCoins(){
		
		// Charges the price the shelf shows (the video price after a video) only if the player can
		// afford it. Otherwise the store opens.
		int coins = int.Parse(coinsText.text);
		if(StocksManager.Instance.CheckGoldAvailability(coins)){
			StocksManager.Instance.UpdateGold (coins, false);
			GamePlayHeader.Instance.UpdateCashOnHeader ();
			_gTimer.gameObject.SetActive (false);
			_gTimer.ResetTimer ();
			skipTimerDialog.SetActive (false);
			Restock ();
			// Restock has already played the item animation, so it plays a second time half a
			// second later.
			Invoke("PlayItemAnimation", 0.5f);

			//RestockItem
			if(PlayerPrefs.GetInt("RestockItemTutorialStatus") == 1 && PlayerPrefs.GetInt("RestockItemStatus") == 0){
				PlayerPrefs.SetInt ("RestockItemStatus",1);
				RestockItemTutorial.Instance.restockTutorialBg.SetActive (false);
				CustomerController.Instance.ShowCustomerForRestockTutorial ();
			}

		} else{
			GamePlayHeader.Instance.ShowStore ();
		}
	}

	public void videoCompleted(){
	}

	void PlayItemAnimation(){
		SoundsManager.Instance.PlaySound (SoundsManager.GameSounds.BagInTrolly_SFX);
		GetComponent<Animation> ().Play ("anim_show_restockItem");
	}

	public void ResetTimeAndGoldCoins(){

		// After a rewarded video, the shown price and the running timer switch to this level's
		// after-video values, and the price stays until Restock puts back the normal one.
		int level = GameManager.Instance.GetCurrentLevel() - 1;
		coinsText.text = "" + CoinsAfterWatchingVideo [level];
		float time = TimeAfterWatchingVideo [level];
		_gTimer.ResetTimerAfterWatchingVideo (time);
	}
}
