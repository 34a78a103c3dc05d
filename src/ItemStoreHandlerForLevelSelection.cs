/*
 * On level selection, checks whether the current level's store item has been bought, and can open
 * the item store for it. ItemsPurchasedChecker maps levels to store item indexes and checks that
 * item's PlayerPrefs flag. ActivateItemStore sets up the store dialog and the items store through
 * GameStore.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemStoreHandlerForLevelSelection : MonoBehaviour
{
	public static ItemStoreHandlerForLevelSelection Instance
	{
		get;
		private set;
	}

    string itemToBeUnlocked = string.Empty;

	void Start()
	{
		Instance = this;
	}

	public bool ItemsPurchasedChecker()
	{
		bool levelHasItem = false;

		// If player have downloaded new items update then item store handler will show item store if he dont have purchased the particular item
		if (DailyBonusHandler.Instance.GetDailyBonusStatus() == (int)DailyBonusHandler.DailyBonusState.DeActivate)
		{
			int levelId = GameManager.Instance.GetCurrentLevel();

			// To decide wether to switch the item store menu or not
			if (levelId == 1 || levelId == 11 || levelId == 13 || levelId == 15 || levelId == 17 || levelId == 20 || (levelId > 20 && levelId % 2 == 0))
				levelHasItem = false;
			else
				levelHasItem = true;

			// Levels 1, 11, 13, 15, 17 and 20, and even levels above 20, have no item. The others
			// map onto consecutive storeItems indexes: levels 2 to 10 give 0 to 8, 12 gives 9, 14
			// gives 10 and 16 gives 11. Levels 18 and 19 give 12 and 13 through the final branch,
			// and odd levels 21 to 29 give 14 to 18.
			if (levelHasItem)
			{
				if (levelId <= 10)
				{
					itemToBeUnlocked = StoreManager.Instance.storeItems[levelId - 2].itemName;
				}
				else if (levelId == 12)
				{
					itemToBeUnlocked = StoreManager.Instance.storeItems[levelId - 3].itemName;
				}

				else if (levelId == 14)
				{
					itemToBeUnlocked = StoreManager.Instance.storeItems[levelId - 4].itemName;
				}

				else if (levelId == 16)
				{
					itemToBeUnlocked = StoreManager.Instance.storeItems[levelId - 5].itemName;
				}

				else if (levelId == 21)
				{
					itemToBeUnlocked = StoreManager.Instance.storeItems[levelId - 7].itemName;
				}

				else if (levelId == 23)
				{
					itemToBeUnlocked = StoreManager.Instance.storeItems[levelId - 8].itemName;
				}

				else if (levelId == 25)
				{
					itemToBeUnlocked = StoreManager.Instance.storeItems[levelId - 9].itemName;
				}

				else if (levelId == 27)
				{
					itemToBeUnlocked = StoreManager.Instance.storeItems[levelId - 10].itemName;
				}

				else if (levelId == 29)
				{
					itemToBeUnlocked = StoreManager.Instance.storeItems[levelId - 11].itemName;
				}

				else
				{
					itemToBeUnlocked = StoreManager.Instance.storeItems[levelId - 6].itemName;
				}

				// Returns false only when the item's pref is not 1. With the daily bonus active,
				// or no item on the level, the method returns true.
				if (PlayerPrefs.GetInt(itemToBeUnlocked) != 1)
					return false;
				
				return true;
			}
			else
				return true;
		}
		else
			return true;
	}

	void ActivateItemStore (bool status)
	{
		if (status)
		{
			// Marks that the items store was reached from machine selection;
			// GameStore.ActivateItemsStore checks this on level 7.
			LevelSelection.Instance.onItemSToreFromMachineSelection = true;
			SoundsManager.Instance.PlaySound (SoundsManager.GameSounds.HOME_SFX);
			ActivateStore (true);
			StoreItem storeItem = StoreManager.Instance.GetStoreItem (GameManager.Instance.GetCurrentLevel ());
			StoreDialog.Instance.SetupStoreDialogue (storeItem.levelId, storeItem.itemName, storeItem.itemPrice.cashRequired, storeItem.itemPrice.coinsRequired);
			GameStore.Instance.ActivateItemsStore (true, storeItem.itemName);
		}
	}

	public void ActivateStore(bool shouldActivate)
	{
		LevelSelection.Instance.gameStore.SetActive(shouldActivate);
	}
}
