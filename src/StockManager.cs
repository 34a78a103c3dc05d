using UnityEngine;
using System.Collections.Generic;

public class StockManager : MonoBehaviour {
	public List<StockItem> stockItems;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

	public void DecreaseStockItem(string m_itemName){
		StockItem _item = GetItemByName (m_itemName);
		if (_item != null) {		
			_item.DecreaseItem (1);
		}
	}

	public void IncreaseStockItem(string m_itemName){
		// An empty item is refilled too, so it is looked up whatever its stock.
		StockItem _item = stockItems.Find (item => item.itemName == m_itemName);
		if (_item != null) {		
			_item.IncreaseItem (1);
		}
	}

	public bool isItemInStock(string m_itemName){
		StockItem _item = GetItemByName (m_itemName);
		if (_item != null) {		
			return true;
		}
		return false;
	}

	StockItem GetItemByName(string m_name) {
		foreach (StockItem item in stockItems) {		
			// Only items with stock match, so an empty item acts like an unknown name. For
			// duplicate names, the first stocked one in list order wins.
			if (item.itemName == m_name && item._InStockUnits > 0 ) {		
				return item;
			}
		}
		return null;
	}

	void SetStockByLevel(int m_level){

	}
}
