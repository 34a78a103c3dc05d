/*
 * Holds one item's unit count. Start sets it from the per-level table and saves it as the level's
 * full stock, which Restock brings back; decreases stop at zero.
 */
using UnityEngine;

[System.Serializable]
public class StockItem : MonoBehaviour {

	[SerializeField]
	int _StartingStock = 0;    
	public int[] StockPerLevel;
	public float[] TimePerLevel;
	public float[] TimeAfterWatchingVideo;
	public int[] CoinsPerLevel;
	public int[] CoinsAfterWatchingVideo;
	public int _InStockUnits = 1;
	public string itemName = "";
	public virtual void Start(){
		int level = GameManager.Instance.GetCurrentLevel();
		// Levels are 1-based, so level 1 reads index 0.
		_InStockUnits = StockPerLevel [level - 1];
		_StartingStock = _InStockUnits;
	}


	public virtual void DecreaseItem(int _NoOfItemsToDecrease){		

		_InStockUnits -= _NoOfItemsToDecrease;
		if (_InStockUnits <= 0) {		
			_InStockUnits = 0;
		}
	}

	public virtual void IncreaseItem(int _NoOfItemsToIncrease){

		_InStockUnits += _NoOfItemsToIncrease;
	}

	public virtual void Restock(){
		_InStockUnits = _StartingStock;
	}

}
