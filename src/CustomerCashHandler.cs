/*
 * Lays out the customer's payment as notes in a fixed pool of ten slots and reacts once they are
 * used up. ShowNotes copies the per-denomination counts for 1, 10, 20, 50 and 100, and at higher
 * levels may replace them with a breakdown of the amount above CashManager's total. It then fills
 * one slot per note and reports the sum. RemainingNotesCount and the power-up chain both move on
 * to the cash-return step; the chain walks the slots through denomIndex, which its coroutines
 * share. ShowGrid and ShowCash instead instantiate prefab columns.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class CustomerCashHandler : MonoBehaviour 
{
	public static CustomerCashHandler Instance {get;private set;}
	public GameObject notesGrid;
	public GameObject gridCount;

	public GameObject dollarNote;
	public GameObject dollarNote1;
	public GameObject dollarNote10;
	public GameObject dollarNote20;
	public GameObject dollarNote50;

	public GameObject receivedCashText;
	private GameObject localGameObject = null;
	private GameObject denoObjectToDisable;
	Vector3 startPosition;

	/// <summary>
	/// Start and both coroutine chains assume exactly ten entries.
	/// </summary>
	public GameObject[] denominationGrid;
	/// <summary>
	/// Slot cursor shared by ShowNotes and both chains; each chain resets it to 0 when it starts
	/// and when it ends.
	/// </summary>
	private int denomIndex;
	/// <summary>
	/// Local positions saved in Start and again just before the power-up moves a note, so the reset
	/// chain can put each note back.
	/// </summary>
	private Vector3[] denominationGridStartPosition = new Vector3[10];
	/// <summary>
	/// The note counts ShowNotes laid out, read by IsDragable.
	/// </summary>
	private int[] denomCounts=new int[5];
	/// <summary>
	/// Marks slots the power-up may move. It is cleared for active slots whose image is already
	/// hidden, and HideDenom sets it again for every slot but the last.
	/// </summary>
	private bool[] denominationGridFlag = new bool[10];
	void Start()
	{
		Instance = this;
		for(int i=0; i< 10; i++)
		{
			denominationGridStartPosition[i] = denominationGrid[i].transform.localPosition;
		}
		for(int i=0; i<10;i++)
		{
			denominationGridFlag[i] = true;
		}
	}
	/// <summary>
	/// Adds a column for each positive count, holding one untagged note per array entry, so a
	/// five-entry array gives five notes per column.
	/// </summary>
	private void ShowGrid()
	{
		int[] denomArray = GameManager.Instance.GetCustomer().cashDenominationArray;
		for(int i=0;i<denomArray.Length;i++)
		{
			
			if(denomArray[i]>0)
			{
				GameObject collumnGrid = Instantiate(notesGrid, transform.position, Quaternion.identity) as GameObject;
				collumnGrid.transform.SetParent(transform, false);
				for(int j=denomArray.Length -1;j>=0;j--)
				{
					GameObject note = Instantiate(dollarNote, transform.position, Quaternion.identity) as GameObject;
					note.transform.SetParent(collumnGrid.transform, false);
				}
			}
		}
	}

	/// <summary>
	/// Builds columns from the highest value down, each holding that value's count of tagged notes.
	/// For {2,0,1,0,0} it adds a 20 column with one note, then a 1 column with two notes.
	/// </summary>
	void ShowCash()
	{
		int[] denoms=new int[]{1,10,20,50,100};
		
		int[] denomArray = GameManager.Instance.GetCustomer().cashDenominationArray;
		for(int i= denomArray.Length-1;i>=0;i--)
		{
			if(denomArray[i] > 0)
			{
				GameObject collumnGrid = Instantiate(notesGrid, transform.position, Quaternion.identity) as GameObject;
				collumnGrid.transform.SetParent(transform, false);
				ShowNotesGrid(denomArray[i], collumnGrid.transform, denoms[i]);
			}
		}
	}
	
	

	
	public void ShowNotes()
	{
		int[] denoms=new int[]{1,10,20,50,100};
		// A fresh array, so later changes never touch the customer's own counts; CopyTo throws if
		// the customer has more than five entries.
		denomCounts=new int[5];
		GameManager.Instance.GetCustomer().cashDenominationArray.CopyTo(denomCounts,0);
		
		foreach(int val in GameManager.Instance.GetCustomer().cashDenominationArray)
		{
			Debug.Log(" CashDA:"+ val);
		}

		// From level 8 on, while the daily bonus is inactive, the notes show how far the
		// customer's cash exceeds CashManager's total, rounded up, instead of the customer's own
		// notes.
		if(GameManager.Instance.GetCurrentLevel()>7 && DailyBonusHandler.Instance.GetDailyBonusStatus() == (int)DailyBonusHandler.DailyBonusState.DeActivate)
		{
			Debug.Log("Choosing Notes ..........");
			float actualDenomTotal = (denomCounts[0] * 1) + (denomCounts[1] * 10) + (denomCounts[2] * 20) + (denomCounts[3] * 50) + (denomCounts[4] * 100);
			
			// Example: notes {3,2,1,0,1} sum to 143. Against a total of 57.4 the difference 85.6
			// rounds to 86, which gives 1 fifty, 1 twenty, 1 ten and a remainder of 6.
			int actualDenomination = Mathf.CeilToInt(actualDenomTotal - CashManager.Instance.totalForDenomination);
			Debug.Log("Actual Denomination : "+actualDenomination);
			
			Debug.Log("Denom Total : "+ actualDenomTotal);
			Debug.Log("Total For Denomination : "+ CashManager.Instance.totalForDenomination);
			CashManager.Instance.totalForDenomination = 0;
			int modulusVal = 0;
			
			// Calculate 100 count value.
			denomCounts[4] = actualDenomination/100;
			modulusVal = actualDenomination%100;
			
			//Calculate 50 count value.
			denomCounts[3] = modulusVal/50;
			modulusVal %= 50;
			
			//Calculate 20 count value.
			denomCounts[2] = modulusVal/20;
			modulusVal %= 20;
			
			//Calculate 10 count value.
			denomCounts[1]=modulusVal/10;
			modulusVal %= 10;
			
			//Calculate 1 count value.
			if(modulusVal > 5)
			{
				denomCounts[1]= denomCounts[1]+1;
				denomCounts[0] = 0;
			}
			else
			{
				denomCounts[0] = modulusVal;
			}
		}
		// Aliases denomCounts, so IsDragable sees exactly the counts laid out here.
		int[] denomList=denomCounts;
		int actualReceivedValue = 0;
		int totalReceivedValue=0;
		
		denomIndex = 0;
		for(int i=0;i<denomList.Length;i++)
		{
			int denom = denomList[i];
			
		
			// Notes take slots in order, smallest value first, so the total note count must fit in
			// denominationGrid.
			if(denom>0)
			{
				for(int j=0;j<denom;j++)
				{
					Sprite cashBg=null;
					cashBg=Resources.Load("2D/GamePlay/gp_drawer/gp_dollar",typeof(Sprite)) as Sprite;
					denominationGrid[denomIndex].GetComponent<Image>().overrideSprite = cashBg;
					denominationGrid[denomIndex].GetComponent<Image>().SetNativeSize();
					denominationGrid[denomIndex].GetComponent<Image>().enabled=true;
					denominationGrid[denomIndex].transform.GetChild(0).GetComponent<Text>().enabled=true;
					denominationGrid[denomIndex].SetActive(true);
					
					int val = denoms[i];
					totalReceivedValue += val;
					// The value is stored as the slot's tag, and the power-up uses it to find the
					// CashPowerUpPos marker. Unity throws if the tag is not defined in the
					// project.
					denominationGrid[denomIndex].tag = "" + val;
					denominationGrid[denomIndex].transform.SetParent(transform, false);
					denominationGrid[denomIndex].transform.FindChild ("Text").GetComponent<Text> ().text = "" + denoms[i];
					actualReceivedValue += val;
					denomIndex++;
				}
			}
		}
		receivedCashText.name = "TotalReceivedCash";
		receivedCashText.GetComponent<Text>().text = "Total: $" + totalReceivedValue.ToString();
		receivedCashText.SetActive(true);
		// After the breakdown above, this sum can differ from the cash the customer first handed
		// over.
		CashManager.Instance.receivedNotes = actualReceivedValue;
		
		if(!transform.gameObject.activeInHierarchy)
		{
			transform.gameObject.SetActive(true);
		}

	}
	
	public void HideNotes()
	{
		if(gameObject.activeInHierarchy)
		{
			// Like RemainingNotesCount and HideDenom, this stops before the last slot.
			for(int i=0;i< denominationGrid.Length-1;i++)
			{
				denominationGrid[i].GetComponent<Image>().enabled=false;
				denominationGrid[i].GetComponentInChildren<Text>(true).enabled=false;
				denominationGrid[i].SetActive(false);
			}
		}
	}
	
	/// <summary>
	/// itemId 0 to 4 stands for 1, 10, 20, 50 and 100; any other value throws.
	/// </summary>
	public bool IsDragable(int itemId)
	{
		bool dragAvailable=false;
		if(denomCounts[itemId]>0)
		{
			dragAvailable=true;
		}
		return dragAvailable;
	}
	
	 private void ShowNotesGrid(int cashCount_, Transform parent, int tag_) 
	{

		for(int i=0; i<cashCount_; i++) 
		{
			GameObject note = Instantiate(dollarNote, transform.position, Quaternion.identity) as GameObject;
			note.tag = "" + tag_;
			note.transform.SetParent(parent, false);
		}
	}
	
	
	/// <summary>
	/// Counts slots whose image is not active and enabled. Once every slot but the last is spent,
	/// it starts the cash-return step. On level 1 without the daily bonus this shows a hand hint at
	/// the one-dollar note; otherwise it shows the return help and the drawer cash.
	/// </summary>
	public void RemainingNotesCount()
	{
		int dollarCount = 0;
		for(int i=0;i< denominationGrid.Length-1;i++) // -1 for the total text
		{
			if(!denominationGrid[i].GetComponent<Image>().isActiveAndEnabled)
			{
				dollarCount++;
			}
		}
		if(dollarCount == denominationGrid.Length-1)
		{
			CashManager.Instance.shouldBalanceReturn = true;
			CashManager.Instance.ActivateCashReceiver();
			SoundsManager.Instance.PlaySound(SoundsManager.GameSounds.HelpDialog_SFX);
			GamePlay.Instance.ShowDialog(6);
			if(GameManager.Instance.GetCurrentLevel() == 1 && DailyBonusHandler.Instance.GetDailyBonusStatus() == (int)DailyBonusHandler.DailyBonusState.DeActivate)
			{
				DrawerHandler.Instance.ActivateNote("Dollar1");
				GamePlay.Instance.ShowHandIndicator("Dollar-1", "CashReceiver(Clone)");
			}
			else
			{
				CashManager.Instance.ShowHelpToReturnCash();
				GamePlayHeader.Instance.shouldAllowAutoCollect = false;
				DrawerHandler.Instance.ActivateCash();
			}
			
			Invoke ("HideDenom",0.4f);
			
		}
	}

	public void CashDenominationPowerUp()
	{
		denomIndex = 0;
		for(int i=0; i< denominationGrid.Length; i++)
		{
			// Active slots whose image is already hidden were spent by hand, so they are left out
			// of the power-up.
			if((denominationGrid[i].gameObject.activeInHierarchy) &&  !(denominationGrid[i].GetComponent<Image>().enabled))
			{
				denominationGridFlag[i] = false;
			}
		}
		// A movable note glides to its marker and is hidden 0.4 s later, and the next slot follows
		// 0.1 s after that; a skipped slot goes on at once. The index is raised after
		// StartCoroutine, and this works because the coroutine yields before it reads the index.
		if(denominationGrid[denomIndex].GetComponent<Image>().enabled && denominationGridFlag[denomIndex])
		{
			denoObjectToDisable = denominationGrid[denomIndex];
			denominationGridStartPosition[denomIndex] = denominationGrid[denomIndex].transform.localPosition;
			localGameObject = GameObject.Find("CashPowerUpPos"+ denominationGrid[denomIndex].tag);
			
			denoObjectToDisable.GetComponent<CashPowerUpHandler>().DisableNoteAfterAnimation(0.4f);
			iTween.MoveTo (denoObjectToDisable, iTween.Hash ("x", localGameObject.transform.position.x, "y", localGameObject.transform.position.y, "oncomplete","DisableNote","oncompletetarget",gameObject, "time",0.4f));
			StartCoroutine(CompleteCashDenominationPowerUp(0.1f));

			denomIndex++;
		}
		else
		{	
			StartCoroutine(CompleteCashDenominationPowerUp(0));
			denomIndex++;
		}
	}

	/// <summary>
	/// Handles one slot per step and starts the next step itself. When denomIndex reaches 10 it
	/// runs the same cash-return step as RemainingNotesCount, then restores positions 0.4 s later,
	/// once the last move has finished.
	/// </summary>
	IEnumerator CompleteCashDenominationPowerUp(float m_delay)
	{
		yield return new WaitForSeconds(m_delay);
		if(denomIndex < 10)
		{
			if(denominationGrid[denomIndex].GetComponent<Image>().enabled && denominationGridFlag[denomIndex])
			{
				denoObjectToDisable = denominationGrid[denomIndex];
				denominationGridStartPosition[denomIndex] = denominationGrid[denomIndex].transform.localPosition;
				// Needs an active object named CashPowerUpPos plus the tag, such as
				// CashPowerUpPos20.
				localGameObject = GameObject.Find("CashPowerUpPos"+ denominationGrid[denomIndex].tag);
				
				denoObjectToDisable.GetComponent<CashPowerUpHandler>().DisableNoteAfterAnimation(0.4f);
				iTween.MoveTo (denoObjectToDisable, iTween.Hash ("x", localGameObject.transform.position.x, "y", localGameObject.transform.position.y, "oncomplete","DisableNote","oncompletetarget",gameObject, "time",0.4f));
				StartCoroutine(CompleteCashDenominationPowerUp(0.1f));
				
				denomIndex++;
			}
			else
			{	
				StartCoroutine(CompleteCashDenominationPowerUp(0));
				denomIndex++;
			}
		}
		else
		{
			denomIndex = 0;
			CashManager.Instance.shouldBalanceReturn = true;
			CashManager.Instance.ActivateCashReceiver();
			SoundsManager.Instance.PlaySound(SoundsManager.GameSounds.HelpDialog_SFX);
			GamePlay.Instance.ShowDialog(6);
			if(GameManager.Instance.GetCurrentLevel() == 1 && DailyBonusHandler.Instance.GetDailyBonusStatus() == (int)DailyBonusHandler.DailyBonusState.DeActivate)
			{
				DrawerHandler.Instance.ActivateNote("Dollar1");
				GamePlay.Instance.ShowHandIndicator("Dollar-1", "CashReceiver(Clone)");
			}
			else
			{
				CashManager.Instance.ShowHelpToReturnCash();
				GamePlayHeader.Instance.shouldAllowAutoCollect = false;
				DrawerHandler.Instance.ActivateCash();
			}
			
			Invoke ("ResetCashDenomination",0.4f);
		}
	}

	/// <summary>
	/// Puts each flagged active slot back instantly, one slot every 0.1 s, and hides the slots 0.1
	/// s after the last one.
	/// </summary>
	void ResetCashDenomination()
	{
		denomIndex = 0;
		if(denominationGrid[denomIndex].gameObject.activeInHierarchy && denominationGridFlag[denomIndex])
		{
			// The saved positions are local ones, so the note is put back in its parent's space.
			iTween.MoveTo (denominationGrid[denomIndex], iTween.Hash("position", denominationGridStartPosition[denomIndex], "islocal", true, "time", 0));
			StartCoroutine(ResetCashDenominationToStartPosition(0.1f));
			denomIndex++;
		}
		else
		{	
			StartCoroutine(ResetCashDenominationToStartPosition(0));
			denomIndex++;
		}
	}

	IEnumerator ResetCashDenominationToStartPosition(float m_delay)
	{
		yield return new WaitForSeconds(m_delay);
		if(denomIndex < 10)
		{
			if(denominationGrid[denomIndex].gameObject.activeInHierarchy && denominationGridFlag[denomIndex])
			{
				iTween.MoveTo (denominationGrid[denomIndex], iTween.Hash("position", denominationGridStartPosition[denomIndex], "islocal", true, "time", 0));
				StartCoroutine(ResetCashDenominationToStartPosition(0.1f));
				denomIndex++;
			}
			else
			{	
				StartCoroutine(ResetCashDenominationToStartPosition(0));
				denomIndex++;
			}
		}
		else
		{
			
			denomIndex = 0;
			
			Invoke ("HideDenom",0.1f);
		}
	}

	/// <summary>
	/// Deactivates every slot but the last and marks them movable for the next power-up.
	/// </summary>
	void HideDenom()
	{
		for(int i=0;i< denominationGrid.Length-1;i++)
		{
			denominationGrid[i].SetActive(false);
			denominationGridFlag[i] = true;
		}
	}

	/// <summary>
	/// Unlike HideDenom, this covers every slot, using the positions from Start or from the last
	/// power-up.
	/// </summary>
	public void ResetCashDenomPosition()
	{
		for(int i=0; i < denominationGrid.Length; i++)
		{
			denominationGrid[i].transform.localPosition = denominationGridStartPosition[i];
		}
	}
	/// <summary>
	/// The iTween oncomplete target for the power-up moves; hiding is done by CashPowerUpHandler.
	/// </summary>
	void DisableNote()
	{

	}
	
}
