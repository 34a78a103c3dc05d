using UnityEngine;

public class StoreManager : MonoBehaviour {

	public static StoreManager Instance {get;private set;}
	/// <summary>
	/// Lookups scan this array in order and return the first match, so duplicates past the first
	/// are never found.
	/// </summary>
	public StoreItem[] storeItems;

	void Start() 
	{
		Instance = this;
	}

	//Method to return an object
	public StoreItem GetStoreItem(int itemId)
	{
		StoreItem storeItem = null;
		//Find the object with the given id
		for (int ind=0; ind < storeItems.Length; ind++) 
		{
			// Matches on levelId, not on a separate item id field.
			if(storeItems[ind].levelId == itemId)
			{
				storeItem = storeItems[ind];
				break;
			}
		}

		// Null when no item has the id; callers must check.
		return storeItem;
	}

	//Method to return store item info based on the name of the item
	public StoreItem GetItemInfo(string _itemName)
	{
		StoreItem storeItem = null;
		//Find the object with the given name
		for (int ind=0; ind < storeItems.Length; ind++) 
		{
			// Exact, case-sensitive comparison; null when nothing matches.
			if(storeItems[ind].itemName == _itemName)
			{
				storeItem = storeItems[ind];
				break;
			}
		}

		return storeItem;
	}
}
