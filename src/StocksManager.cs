using UnityEngine;

/// <summary>
/// Cash, gold and helper counts live in PlayerPrefs, so all values persist on the device between
/// sessions.
/// </summary>
public class StocksManager : MonoBehaviour {


	/// <summary>
	/// Default for the first read only; once a count is saved, the stored value wins.
	/// </summary>
	private int autoCompleteCount = 1;
	private int autoCollectCount = 1;

	public static StocksManager Instance {get;private set;}

	void Start () 
	{
		// Instance is set in Start, so other scripts calling it from their own Awake see null.
		Instance = this;
	}

	//Method to return the cash count
	public int GetCash()
	{	
		return PlayerPrefs.GetInt("TotalCash");
	}
		
	//Method to save the total cash in the user local storage
	private void SetCash(int totalCash)
	{
		// Adds to the stored total rather than replacing it; the parameter is the amount to add,
		// e.g. a stored 100 plus 25 stores 125.
		PlayerPrefs.SetInt("TotalCash", GetCash() + totalCash);
		PlayerPrefs.Save();
	}

	//Method to reset the cash in the user local storage
	private void ResetCash(int cash)
	{
		PlayerPrefs.SetInt("TotalCash", cash);
		PlayerPrefs.Save();
	}

	//Method to update the cash whether to add or deduct the cash in the user local storage
	public void UpdateCash(int cash, bool shouldAdd)
	{
		//Checking shoud we add or not
		if (!shouldAdd) 
		{
			//Checking there is any value about to be deducted from the cash
			if(CheckCashAvailability(cash))
			{
				// Reached only when the amount is no more than the balance, so the stored cash
				// never drops below zero through this path.
				int newCash = GetCash() - cash;
				//Deducting the cash value and storing in the local storage 
				ResetCash(newCash);
				
				// Both LevelSelection.Instance and GamePlayHeader.Instance must be set when cash
				// is spent, or this throws.
				if (!LevelSelection.Instance.isOnMachineSelection)
				{
					//Setting the value in the header
					GamePlayHeader.Instance.UpdateCashOnHeader ();
				}
				
			}
		}
		else
		{
			// Adding has no overflow or negative check and does not refresh the header.
			SetCash(cash);
		}
	}

	//Method to check cash availability
	public bool CheckCashAvailability(int cash)
	{
		bool available = false;
		// An amount equal to the balance counts as affordable.
		if (cash <= GetCash ()) 
		{
			available = true;
		}
		else
		{
			available = false;
		}
		return available;
	}

	//Method to return the gold count
	public int GetGold()
	{
		return PlayerPrefs.GetInt("TotalGold");
	}

	//Method to save the total gold obtained in the level
	private void SetGold(int totalGold)
	{
		PlayerPrefs.SetInt("TotalGold", GetGold() + totalGold);
		PlayerPrefs.Save();
	}

	//Method to reset the gold in the user local storage
	private void ResetGold(int gold)
	{
		PlayerPrefs.SetInt("TotalGold", gold);
		PlayerPrefs.Save();
	}

	//Method to update the gold whether to add or deduct the gold in the user local storage
	public void UpdateGold(int gold, bool shouldAdd)
	{
		//Checking shoud we add or not
		if (!shouldAdd) 
		{
			//Checking there is any value about to be deducted from the gold
			if(CheckGoldAvailability(gold))
			{
				int newGold = GetGold() - gold;
				//Deducting the cash value and storing in the local storage 
				ResetGold(newGold);

				// Gold deductions refresh the header through the same cash update call.
				if (!LevelSelection.Instance.isOnMachineSelection)
				{
					//Setting the value in the header
					GamePlayHeader.Instance.UpdateCashOnHeader ();
				}
			}
		}
		else
		{
			SetGold(gold);
		}
	}

	//Method to check gold availability in the local storage
	public bool CheckGoldAvailability(int gold)
	{
		bool available = false;
		if (gold <= GetGold ()) {
			available = true;
		} else {
			available = false;
		}
		return available;
	}


	//Method to return the stock integer count
	public int GetAutoCompleteCount()
	{
		return PlayerPrefs.GetInt ("AutoCompleteCount", autoCompleteCount);
	} 

	public int GetAutoCollectCount()
	{
		return PlayerPrefs.GetInt ("AutoCollectCount", autoCollectCount);
	}

	//Method to save the count in the user storage
	private void SetAutoCompleteCount(int count)
	{
		// Overwrites with the given count; callers pass the new total, not a change.
		PlayerPrefs.SetInt ("AutoCompleteCount", count);
		PlayerPrefs.Save ();
	}

	private void SetAutoCollectCount(int count)
	{
		PlayerPrefs.SetInt ("AutoCollectCount", count);
		PlayerPrefs.Save ();
	}
	
	//Method to call to update the count 
	public void UpdateAutoCompleteCount(int count)
	{
		SetAutoCompleteCount (count);
	}

	//Method to call to update the count 
	public void UpdateAutoCollectCount(int count)
	{
		SetAutoCollectCount (count);
	}
}
