/*
 * Drives the in-game header: the customer counter, the cash and gold labels, and the two power-up
 * buttons with their charge counts read from StocksManager. Start registers the singleton and
 * fills the labels, and other game code then calls the Update methods to refresh them. Button taps
 * go through GamePlayHeaderMenu. It checks the shouldAllowAutoComplete and shouldAllowAutoCollect
 * flags set elsewhere and clears the flag, so a tap counts once. It then hands off to
 * ActivateAutoComplete or ActivateAutoCollect, which spend one charge or open the buy alert. The
 * store helpers open the coins store, which also hides this header.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class GamePlayHeader : MonoBehaviour
{
	/// <summary>
	/// Set in Start, so it stays null until this component's Start has run.
	/// </summary>
	public static GamePlayHeader Instance
	{
		get;
		private set;
	}

	public GameObject semiTransparentBg,semiTransparentBgAutoCollect;

	public Button autoCompleteButton,autoCollectButton;

	public Text currentCustomerText, totalCustomersText, totalCashText, totalGoldText;

	/// <summary>
	/// Local counter shown on the header. UpdateCustomerOnHeader restarts it whenever GameManager's
	/// customer id is back at 0.
	/// </summary>
	private int currentCustomerId;

	/// <summary>
	/// Gate for the auto-complete tap. ItemController.StartItemEntry sets it true for each item,
	/// and the tap handler clears it, so one tap is honoured per item.
	/// </summary>
	[HideInInspector] public bool shouldAllowAutoComplete;

	/// <summary>
	/// Gate for the auto-collect tap. It is cleared on use and also by ActivateAutoComplete.
	/// </summary>
	[HideInInspector] public bool shouldAllowAutoCollect;
	
	/// <summary>
	/// Set by ItemController.UpdateCashForPowerUp once auto-complete has credited at least one
	/// remaining item.
	/// </summary>
	[HideInInspector] public bool powerUpUsed;
	
	private static Dictionary<string, int> levelWithPOS;
		
	private static Dictionary<string, int> levelWithPOSMini;

	void Start()
	{
		Instance = this;

		SetupHeaderInfo();

		semiTransparentBg.SetActive(false);

		semiTransparentBgAutoCollect.SetActive(false);
	}

	public void SetupHeaderInfo()
	{
		// Current customer
		currentCustomerText.text = "0";

		// Total customer
		totalCustomersText.text = GameManager.Instance.customers.Length.ToString();

		// Total cash
		totalCashText.text = StocksManager.Instance.GetCash().ToString();
		
		// Total Gold
		totalGoldText.text = StocksManager.Instance.GetGold().ToString();

		// Auto complete buttons
		autoCompleteButton.transform.GetChild(0).gameObject.GetComponent<Text>().text = StocksManager.Instance.GetAutoCompleteCount().ToString();

		// The power-up buttons appear only from level ItemController.levelWithPowerUps onward, and
		// only while the daily bonus state is DeActivate. In every other case both buttons are
		// hidden.
		if (GameManager.Instance.GetCurrentLevel() >= ItemController.Instance.levelWithPowerUps && DailyBonusHandler.Instance.GetDailyBonusStatus() == (int)DailyBonusHandler.DailyBonusState.DeActivate)
		{
			UpdateAutoCompleteCount(StocksManager.Instance.GetAutoCompleteCount());
			UpdateAutoCollectCount(StocksManager.Instance.GetAutoCollectCount());
		}
		else
		{
			autoCompleteButton.gameObject.SetActive(false);
			autoCollectButton.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Updates the customer on header.
	/// </summary>
	public void UpdateCustomerOnHeader()
	{
		// The counter restarts when GameManager's id is 0 and then steps by one, so the first
		// customer shows 1 rather than 0.
		if (GameManager.Instance.currenrCustomerId == 0)
			currentCustomerId = 0;
		currentCustomerId++;
		currentCustomerText.text = currentCustomerId.ToString();
		totalCustomersText.text = GameManager.Instance.customers.Length.ToString();

		// To handle start animation if paused
		if (GameDialogs.Instance.beforeLevelStart)
		{
			// Before the level has started, the increment is undone and the flag is consumed, so
			// the header shows 0 again.
			GameDialogs.Instance.beforeLevelStart = false;
			currentCustomerText.text = "0";
			currentCustomerId = 0;
		}
	}

	public void UpdateCashOnHeader()
	{
		// Cash
		int totalCash = StocksManager.Instance.GetCash();
		totalCashText.text = totalCash.ToString();

		// Gold
		int totalGold = StocksManager.Instance.GetGold();
		totalGoldText.text = totalGold.ToString();

		autoCompleteButton.transform.GetChild(0).gameObject.GetComponent<Text>().text = StocksManager.Instance.GetAutoCompleteCount().ToString();
		autoCollectButton.transform.GetChild(0).gameObject.GetComponent<Text>().text = StocksManager.Instance.GetAutoCollectCount().ToString();
	}
	// Function to handle animation of auto complete button 
	public void AnimateAutoCompleteButton(bool shouldAnimate)
	{
		if (shouldAnimate)
			semiTransparentBg.SetActive(true);

		// Turning the object off and on resets its Animator, so the new enabled state starts from
		// the default state. The backdrop is only switched on here; callers switch it off.
		autoCompleteButton.GetComponent<Animator>().enabled = shouldAnimate;
		autoCompleteButton.gameObject.SetActive(false);
		autoCompleteButton.gameObject.SetActive(true);
	}

	// Function to handle animation of auto collect button 
	public void AnimateAutoCollectButton(bool shouldAnimate)
	{
		if (shouldAnimate)
			semiTransparentBgAutoCollect.SetActive(true);

		// Same Animator reset as the auto-complete button.
		autoCollectButton.GetComponent<Animator>().enabled = shouldAnimate;
		autoCollectButton.gameObject.SetActive(false);
		autoCollectButton.gameObject.SetActive(true);
	}

	public void UpdateAutoCompleteCount(int count)
	{
		// The label is read from StocksManager, not from the count argument. The button is made
		// visible even if SetupHeaderInfo hid it.
		autoCompleteButton.transform.GetChild(0).gameObject.GetComponent<Text>().text = StocksManager.Instance.GetAutoCompleteCount().ToString();
		autoCompleteButton.gameObject.SetActive(true);
	}

	public void UpdateAutoCollectCount(int count)
	{
		autoCollectButton.transform.GetChild(0).gameObject.GetComponent<Text>().text = StocksManager.Instance.GetAutoCollectCount().ToString();
		autoCollectButton.gameObject.SetActive(true);
	}

	public void GamePlayHeaderMenu(Button button)
	{
		// Pause and auto-complete are handled only while the game is Running; the auto-collect
		// switch below runs in any state.
		if (GameManager.GameStateEnum == GameManager.GameState.Running)
		{
			SoundsManager.Instance.PlaySound(SoundsManager.GameSounds.Click_SFX);
			switch (button.name)
			{
				case "PauseButton":
				SoundsManager.Instance.PlaySound(SoundsManager.GameSounds.HOME_SFX);
				GameDialogs.Instance.ShowLevelPaused();
				break;
			case "AutoComplete":
				{
						if (shouldAllowAutoComplete  && GameManager.GameStateEnum == GameManager.GameState.Running)
						{
						button.transform.localScale = new Vector3(1f, 1f, 1f);
						// To handle cash denomonation
						CashManager.Instance.totalForDenomination = 0;
						// To handle add and clear press three times
						CustomerController.Instance.canChangeGestureForCardOrCash = true;
						CustomerController.Instance.UpdateCustomerGesture(4);



						// Cleared before activation, so a second tap on the same item is ignored.
						shouldAllowAutoComplete = false;
						AnimateAutoCompleteButton(false);
						semiTransparentBg.SetActive(false);

						// To show item weight powerUp dlg just level 4
						if (GameManager.Instance.GetCurrentLevel() == ItemController.Instance.levelWithPowerUps && PlayerPrefs.GetInt("PowerUpDlgAvailable") == 0)
						{
							// On the power-up level, the first use is recorded in PlayerPrefs and
							// passes true to ActivateAutoComplete; later uses take the else branch
							// with false.
							PlayerPrefs.SetInt("PowerUpDlgAvailable", 1);
							PlayerPrefs.Save();
							ActivateAutoComplete(true);
										return;
						}
						else
						{
							ActivateAutoComplete(false);
						}
						
					}
				}
				break;

			case "SaveMe":

				break;
			}
		}
		
		// Auto-collect is handled outside the Running check, so it still answers when play is
		// stopped.
		switch (button.name)
		{
			case "AutoCollect":
				SoundsManager.Instance.PlaySound(SoundsManager.GameSounds.Click_SFX);
				if (shouldAllowAutoCollect)
				{
					CashManager.Instance.totalForDenomination = 0;
					button.transform.localScale = new Vector3(1f, 1f, 1f);
					shouldAllowAutoCollect = false;
					AnimateAutoCollectButton(false);
					semiTransparentBgAutoCollect.SetActive(false);
					
					// To show auto collect dialog
					if (GameManager.Instance.GetCurrentLevel() == CustomerController.Instance.levelWithAutoCollect && PlayerPrefs.GetInt("AutoCollectDlgAvailable") == 0)
					{
						// The first use on CustomerController.levelWithAutoCollect is recorded,
						// and timeScale and game state are set back to running before the charge
						// is spent.
						PlayerPrefs.SetInt("AutoCollectDlgAvailable", 1);
						PlayerPrefs.Save();
						Time.timeScale = 1;
						GameManager.GameStateEnum = GameManager.GameState.Running;
					}
					ActivateAutoCollect(true);
						
				} else {
				// With the gate closed, this call only opens the buy alert when no charges are
				// left; otherwise the tap does nothing.
				ActivateAutoCollect(false);
				}


				break;
		}
	}

	public void ActivateAutoComplete(bool isDemo)
	{
		// Spends one charge from StocksManager and refreshes the label from the new count. With no
		// charges, the buy alert opens instead.
		if (StocksManager.Instance.GetAutoCompleteCount() > 0)
		{
			StocksManager.Instance.UpdateAutoCompleteCount(StocksManager.Instance.GetAutoCompleteCount() - 1);
			autoCompleteButton.transform.GetChild(0).gameObject.GetComponent<Text>().text = StocksManager.Instance.GetAutoCompleteCount().ToString();
			UpdateAutoCompleteCount(StocksManager.Instance.GetAutoCompleteCount());
			CashManager.Instance.UpdateDragStatusCashReceiver(false);
			// Hands the rest of the customer to GamePlay and shows the packed bag. Auto-collect is
			// then disallowed and the level is marked as succeeded.
			GamePlay.Instance.shouldAutoComplete = true;
			GamePlay.Instance.HideGameElements(true);
			CustomerController.Instance.wrongeItemCloud.SetActive(false);
			ItemController.Instance.ShowEnclosedBag();
			Instance.shouldAllowAutoCollect = false;
			// From level 7 on, CashManager's data window is also reset.
			if (GameManager.Instance.GetCurrentLevel() >= 7)
				CashManager.Instance.ResetDataWindow();
			GameManager.Instance.isLevelSucceed = true;

		}

		else
		{
			GameDialogs.Instance.ShowAutocompleteBuyAlert();
		}
	}

	public void ActivateAutoCollect(bool isDemo)
	{
		// A charge is spent only when isDemo is true. A call with false and charges left does
		// nothing, and only an empty stock opens the buy alert.
		if (StocksManager.Instance.GetAutoCollectCount() > 0 && isDemo)
		{
			StocksManager.Instance.UpdateAutoCollectCount(StocksManager.Instance.GetAutoCollectCount() - 1);
			autoCollectButton.transform.GetChild(0).gameObject.GetComponent<Text>().text = StocksManager.Instance.GetAutoCollectCount().ToString();
			UpdateAutoCollectCount(StocksManager.Instance.GetAutoCollectCount());
			GamePlay.Instance.shouldAutoCollect = true;
			CustomerCashHandler.Instance.CashDenominationPowerUp();
		}
		else if (StocksManager.Instance.GetAutoCollectCount() <= 0)
		{
			GameDialogs.Instance.ShowAutocollectBuyAlert();
		}
	}

	public void ShowCoinsStore()
	{
		SoundsManager.Instance.PlaySound(SoundsManager.GameSounds.Play_SFX);
		// Opens only while Running. ShowStore below opens the same store without the check or the
		// sound. ActivateCoinsStore hides this header and freezes time.
		if (GameManager.GameStateEnum == GameManager.GameState.Running)
		{
			GamePlay.Instance.ActivateStore(true);
			GameStore.Instance.ActivateCoinsStore(true);
		}

	}

	public void ShowStore()
	{
		GamePlay.Instance.ActivateStore(true);
		GameStore.Instance.ActivateCoinsStore(true);
	}
}
