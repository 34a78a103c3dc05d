/*
 * Switches the in-game store panels. Start hides the items store, the coins store and the
 * machine-selection backdrop, and closes the store dialog. ActivateItemsStore chooses between the
 * machine dialog and a shelf indicator. ActivateCoinsStore stops time while the coins store is
 * open.
 */
using UnityEngine;

public class GameStore : MonoBehaviour {

	public SceneLoader _sceneLoaderObj;

	public GameObject itemsStore;

	public GameObject coinsStore;

	public bool onCoinStoreFromItemStore;

	public GameObject machineSelectionBg;

	public static GameStore Instance {
		get;
		private set;
	}

	void Start()
	{
		Instance = this;
		itemsStore.SetActive(false);
		coinsStore.SetActive(false);
		machineSelectionBg.gameObject.SetActive(false);
		StoreDialog.Instance.ActivateStoreDialogue(false, null);
	}
	
	public void NavigateToLevelSelection()
	{
		
		// Time is reset because ActivateCoinsStore may have left timeScale at 0.
		Time.timeScale = 1;
		LevelSelection.Instance.onItemSToreFromMachineSelection = false;
		_sceneLoaderObj.LoadLevel("LevelSelection");
	}

	public void ActivateItemsStore(bool shouldActivate, string itemName)
	{
		itemsStore.SetActive(shouldActivate);
		// Set to true whether the store is being opened or closed.
		onCoinStoreFromItemStore = true;
		StoreItem storeItem = StoreManager.Instance.GetItemInfo(itemName);
		if (storeItem.isMachine)
		{
			// A machine reached from machine selection on level 7 closes the store and builds the
			// scene directly. Any other machine opens the store dialog over the backdrop.
			if (GameManager.Instance.GetCurrentLevel() == 7 && LevelSelection.Instance.onItemSToreFromMachineSelection) {
				LevelSelection.Instance.onItemSToreFromMachineSelection = false;
				GamePlay.Instance.ActivateStore(false);
				GamePlay.Instance.SetupScene();
			}
			else {
				machineSelectionBg.gameObject.SetActive(true);
				StoreDialog.Instance.ActivateStoreDialogue(true, itemName);
			}
		}
		else 
		{
			machineSelectionBg.gameObject.SetActive(false);
			itemsStore.GetComponent<ItemsStore>().IndicateNewUnlockedItem(itemName);
		}
	}

	/// <summary>
	/// Opening hides the header and freezes time; closing shows the header and lets time run.
	/// </summary>
	public void ActivateCoinsStore(bool shouldActivate)
	{
		GamePlayHeader.Instance.gameObject.SetActive(!shouldActivate);
		Time.timeScale = shouldActivate ? 0 : 1;
		coinsStore.SetActive(shouldActivate);
	}
}
