/*
 * Runs one item's trip across the checkout. ShowItem places and animates the item, StartItemEntry
 * picks calculator or scanner entry and lets play run, and the bag methods show the packed bag and
 * make it draggable. It reads level, machine, daily-bonus and PlayerPrefs state to choose tutorial
 * and power-up steps. UpdateCash and UpdateCashForPowerUp post earnings to GameManager's level and
 * customer records; the latter credits every remaining item when auto-complete is used.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemController : MonoBehaviour {

	[HideInInspector]
	public Item item;
	public Text priceText;
	[HideInInspector]
	public double itemPrice;
	GameObject cashManager;
	public GameObject bag;
	public GameObject convairBelt;
	public GameObject trolly;
	Transform itemStartTransform;
	[HideInInspector]
	public bool isItemScanned;
	[HideInInspector]
	public string itemName = string.Empty;
	/// <summary>
	/// Level on which the power-up dialog first appears. From this level onward the header shows
	/// the power-up buttons.
	/// </summary>
	public int levelWithPowerUps = 4;
	/// <summary>
	/// Lets UpdateCashForPowerUp credit the current item only once; that method clears it.
	/// </summary>
	[HideInInspector]public bool shouldUpdateCash = true;
	/// <summary>
	/// Set false only by ShowItem for a price of 0 or less, and reset to true in StartItemEntry, so
	/// it lasts for one item.
	/// </summary>
	bool isReturnableItem = true;

	public static ItemController Instance
	{
		get;
		private set;
	}

	// Use this for initialization
	void Start () {
		Instance = this;
		// The item starts hidden until ShowItem activates it.
		gameObject.SetActive(false);
		trolly.SetActive(false);
		cashManager = GameObject.Find("Machine");
		bag.SetActive(false);
	}

	public void ShowItem(Sprite itemSpr, Item _item, string _name, double _price)
	{
		if (_price <= 0) {
			this.isReturnableItem = false;
		}
		
		item = _item;
		itemName = _name; // for cash handling
		itemPrice = _price;
		isItemScanned = false;

		convairBelt.GetComponent<Animator>().enabled = true;
		transform.GetComponent<Image>().overrideSprite = itemSpr;
		transform.GetComponent<Image>().SetNativeSize();
		// Each item starts at the scene object named ItemStartPos, which is looked up by name on
		// every call.
		transform.position = GameObject.Find ("ItemStartPos").transform.position;
		priceText.text = "$ " + itemPrice;
		// Don't set the animation state to live untill we reach this function to handle the animation delay
		if(!transform.GetComponent<Animator>().isActiveAndEnabled)
		{
			transform.GetComponent<Animator>().enabled = true;
			transform.gameObject.transform.GetComponent<Animator>().enabled = true;
			transform.gameObject.SetActive(true);
		}
		transform.gameObject.SetActive (true);
		
		
		transform.GetComponent<Animator>().Play("anim_show_item");
			
			// Items without a positive price get the returned-item arrival sound.
			if (this.isReturnableItem) {
				SoundsManager.Instance.PlaySound(SoundsManager.GameSounds.AriveItem_SFX);
			} else {
			
				SoundsManager.Instance.PlaySound(SoundsManager.GameSounds.ReturnedItemArive_SFX);
		}
	}

	public void StopAnimation()
	{
		GetComponent<Animator>().enabled = false;
		ShowBag(true);
	}

	public void ShowBag(bool show)
	{
		bag.SetActive(true);
		bag.GetComponent<Animator>().enabled = true;
		bag.GetComponent<Animator>().Play(show? "anim_show_bag" : "anim_hide_bag");
	}

	public void HideItem()
	{
		GetComponent<Animator>().enabled = true; 
		gameObject.SetActive (false);
	}

	public void StartItemEntry()
	{
		// when level is less than and equal to 6 and pointOfSales less than 3 and machine is not powerUp then show on calc else if scanner
		int numberOfPointOfSales = 1;
			// Three points of sale count when at least 3 machines are unlocked, when the
			// POSTutorial pref is 0, or when the daily bonus is Activated.
			if (GameManager.Instance.GetUnlockedMachines() >= 3 || PlayerPrefs.GetInt("POSTutorial") == 0 || DailyBonusHandler.Instance.GetDailyBonusStatus() == (int)DailyBonusHandler.DailyBonusState.Activated)
				numberOfPointOfSales = 3;
			
		// Calculator entry needs one point of sale or a level of 6 or lower, plus an inactive
		// daily bonus. Example: level 5 with 3 machines and no bonus uses the calculator, while
		// level 8 with 3 machines uses the scanner with a hand hint.
		if(numberOfPointOfSales == 1 || GameManager.Instance.GetCurrentLevel() <= 6)
		{
			if(DailyBonusHandler.Instance.GetDailyBonusStatus() == (int)DailyBonusHandler.DailyBonusState.DeActivate)
			{
				ShowCalculator();
				// Add mode and the price-entry voice-over apply only to normal items; a returned
				// item just resets the flag.
				if(isReturnableItem)
				{
					isReturnableItem = true;
				CashManager.CashManagerStatesEnum = CashManager.CashManagerStates.Add;
					GamePlay.Instance.ShowDialog(SoundsManager.GameVoiceOvers.VO_PriceEntry);
				}else{
				isReturnableItem = true;
				}

			}
			else
			{
				ShowScanner();
				Vector3 _fromTransform = this.transform.position;
				Vector3 _toTransform = GameObject.Find("ItemScanner").transform.position;
				GamePlay.Instance.ShowHandIndicator(_fromTransform, _toTransform);
				isReturnableItem = true;

			}
		}
		else
		{
			ShowScanner();
			Vector3 _fromTransform = this.transform.position;
			Vector3 _toTransform = GameObject.Find("ItemScanner").transform.position;
				GamePlay.Instance.ShowHandIndicator(_fromTransform, _toTransform);
				isReturnableItem = true;
		}
		
		// On the power-up level, before the dialog has been seen, the alert shows instead of
		// setting the state to Running. Either way, auto-complete becomes allowed.
		if (GameManager.Instance.GetCurrentLevel() == levelWithPowerUps && PlayerPrefs.GetInt("PowerUpDlgAvailable") == 0 && DailyBonusHandler.Instance.GetDailyBonusStatus() == (int)DailyBonusHandler.DailyBonusState.DeActivate)
		{
			GameDialogs.Instance.ShowPowerUpAlert();
			GamePlayHeader.Instance.shouldAllowAutoComplete = true;
		}
		else
		{
			GameManager.GameStateEnum = GameManager.GameState.Running;
			GamePlayHeader.Instance.shouldAllowAutoComplete = true;
		}
	}

	public void ShowCalculator()
	{
		convairBelt.GetComponent<Animator>().enabled = false;
		transform.GetComponent<Animator>().Play("anim_zoom_item");
		cashManager.GetComponent<CashManager>().ShowCalculator();

		
		int levelNo = GameManager.Instance.GetCurrentLevel();

		// Tutorial help on level 1 starts from the second customer. The first time, the dialog and
		// manual indexes restart at 0, and the pref makes later calls skip that reset.
		if (levelNo == 1 && GameManager.Instance.currenrCustomerId > 1 && DailyBonusHandler.Instance.GetDailyBonusStatus() == (int)DailyBonusHandler.DailyBonusState.DeActivate)
		{

			if (PlayerPrefs.GetInt("TutorialPreReq") == 0)
			{
				PlayerPrefs.SetInt("TutorialPreReq", 1);
				PlayerPrefs.Save();

				AnimationsHandler.Instance.currentDialogId = 0;
				UserManual.Instance.currentIndex = 0;
			}
			AnimationsHandler.Instance.CustomerTutorialHelp();
		}
	}

	public void ShowScanner()
	{
		convairBelt.GetComponent<Animator>().enabled = false;
		transform.GetComponent<Animator>().Play("anim_zoom_item");
		cashManager.GetComponent<CashManager>().ShowScanner();
		// The collider doubles as the guard, so the 100 by 100 collider and DragAndDrop are added
		// only on the first scanner entry.
		if(this.gameObject.GetComponent<BoxCollider2D>() == null)
		{
			this.gameObject.AddComponent<BoxCollider2D>();
			this.gameObject.GetComponent<BoxCollider2D>().size = new Vector2(100,100);
			this.gameObject.AddComponent<DragAndDrop>();
		}
	}

	void HideCalculator()
	{
		cashManager.GetComponent<CashManager>().HideCalculator();
	}

	public void ShowEnclosedBag()
	{
		bag.SetActive(true);
		// The kinematic, fully frozen Rigidbody2D is added only once, and that first time the
		// BagHandler visibility flag is also cleared. Both branches then animate the bag, show the
		// trolly and enable touches after one second.
		if(bag.GetComponent<Rigidbody2D>() == null)
		{
			bag.AddComponent<Rigidbody2D>();
			bag.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezeAll;
			bag.GetComponent<Rigidbody2D>().isKinematic = true;

			if(BagHandler.Instance != null)
			{
				BagHandler.Instance.isBagVisible = false;
			}

			SoundsManager.Instance.PlaySound(SoundsManager.GameSounds.BagAppear_SFX);
			bag.GetComponent<Animator>().Play("anim_show_bag");
			trolly.SetActive(true);
			// Invoke finds the method by name, so renaming EnableBagTouches breaks this call.
			Invoke("EnableBagTouches", 1);
		}
		else
		{
			SoundsManager.Instance.PlaySound(SoundsManager.GameSounds.BagAppear_SFX);
			bag.GetComponent<Animator>().Play("anim_show_bag");
			trolly.SetActive(true);
			Invoke("EnableBagTouches", 1);
		}
	}

	void EnableBagTouches()
	{
		CustomerController.Instance.UpdateCustomerGesture(50);
		// Stopping the Animator leaves the bag where the show animation put it before it becomes
		// draggable; the transaction is then flagged as done.
		bag.GetComponent<Animator>().enabled = false;
		if(bag.GetComponent<DragAndDrop>() == null)
		{
			bag.AddComponent<DragAndDrop>();
		}
CashManager.Instance.isTransectionDone = true;
	}

	// This function will be called when item cost should be added to cash
	public void UpdateCash(int cash, bool shouldAdd)
	{
		// The same amount is posted to both the level total and the current customer's earnings;
		// shouldAdd false subtracts it from both.
		if (shouldAdd) 
		{
			GameManager.Instance.levelObj.totalCashEarned += cash;
		GameManager.Instance.customerObj.cashEarns += cash;


		}

		else
		{
			GameManager.Instance.levelObj.totalCashEarned -= cash;
		GameManager.Instance.customerObj.cashEarns -=cash;
		}
	}
	// Allowing auto complete should pass auto complete as TRUE power
	public void UpdateCashForPowerUp(bool autoComplete)
	{
		// When selecting auto complete powerup
		if (autoComplete)
		{
			// If powerup is used first time, then update the current item
			int currentItemId = CustomerController.Instance.currentItemId;
			int itemLength = CustomerController.Instance.item.Length;
			Item[] allRecordItems = CustomerController.Instance.item;

			// currentItemId is read as one-based here, so it is expected to be at least 1. The
			// current item is credited once, guarded by shouldUpdateCash.
			Item currentItem = allRecordItems[CustomerController.Instance.currentItemId - 1];

			if(currentItem.shouldCancle == false && Instance.shouldUpdateCash == true)
			{
				Instance.shouldUpdateCash = false;
				Instance.UpdateCash(GameManager.Instance.levelObj.scorePerItem, true);
			}

			
			// The loop starts at currentItemId, which is the next item in zero-based terms. With 5
			// items and currentItemId 2, index 1 is credited above and indices 2 to 4 here. Each
			// is credited only if not cancelled and in stock, and one stock unit is removed per
			// credit.
			if (currentItemId < itemLength && currentItemId >= 0)
			{
				
				// add to earnings of cash
				for (int i = currentItemId; i < itemLength; i++)
				{
					if(allRecordItems[i].shouldCancle == false && CustomerController.Instance._StockManagerObj.isItemInStock(allRecordItems[i].itemName))
					{
							
						// Update cash
						Instance.UpdateCash(GameManager.Instance.levelObj.scorePerItem, true);

						// Update item present in store
						CustomerController.Instance._StockManagerObj.DecreaseStockItem (allRecordItems[i].itemName);

						GamePlayHeader.Instance.powerUpUsed = true;
					}
				}
			}
		}
	
	}
}
