/*
 * Plays and stops the game's music and sound effects by switching GameObjects assigned in the
 * inspector on and off, and keeps a sound on/off setting in PlayerPrefs. One instance survives
 * scene loads through Awake, and callers reach it through the static Instance. PlaySound maps each
 * GameSounds value to one of the fields and sets that object active only while IsSoundActivated
 * reads the stored flag as on. DeactivateSoundEffect switches objects off again. ActivateSounds
 * writes the flag and toggles this manager's own GameObject, so the saved setting and the object
 * state change together.
 */
using UnityEngine;

public class SoundsManager : MonoBehaviour {

	//BGM
	public GameObject mmBGM;
	public GameObject ssBGM;
	public GameObject gpBGM;
	/// <summary>
	/// PlayerPrefs key that ActivateSounds writes as 1 or 0 and IsSoundActivated reads; renaming it
	/// makes earlier saved settings be ignored.
	/// </summary>
	private const string pref_soundEnabled = "SoundEnabled";

	//SFX
	public GameObject dialogSwoopSFX;
	public GameObject bagAppearSFX;
	public GameObject drawerTapSFX;
	public GameObject helpDialogSFX;
	public GameObject clickSFX;
	public GameObject playSFX;
	public GameObject rateUsSFX;
	public GameObject cashReturnCustomerSFX;
	public GameObject soundBtnSFX;
	public GameObject msNextBtnSFX;
	public GameObject mslevelClickedSFX;
	public GameObject gpDialogAppDisApp;
	public GameObject levelFailedSFX;
	public GameObject levleCompletedSFX;
	public GameObject touchPadSFX;
	public GameObject wrongtouchPadSFX;
	public GameObject ariveCustomerSFX;
	public GameObject ariveItemSFX;
	public GameObject returnedItemArriveSFX;
	public GameObject generateReceiptSFX;
	public GameObject levelSelectionMachineSFX;
	public GameObject addCoinsSFX;
	public GameObject showDialogsSFX;
	public GameObject congratulationDialogSFX;
	public GameObject cashIntoDrawerSFX;
	public GameObject crossBtnSFX;
	public GameObject scanItemSFX;
	public GameObject yesSFX;
	public GameObject noSFX;
	public GameObject homeSFX;
	public GameObject itemInBagSFX;
	public GameObject bagInTrollySFX;

	//VO
	public GameObject voReturnItem;
	public GameObject voPriceEntry;

	/// <summary>
	/// Never assigned in this class, so the parameterless DeactivateSoundEffect stops nothing until
	/// it is set.
	/// </summary>
	private GameObject selectedSound;
	
	/// <summary>
	/// Set only in Awake by the instance that survives, so it stays null until some SoundsManager
	/// has woken.
	/// </summary>
	public static SoundsManager Instance {get;private set;}

	//Enum to give value to each sound for better readability
	public enum GameSounds
	{
		//----------SFX------------
		Click_SFX,
		Play_SFX,
		DialogSwoop_SFX,
		RateUs_SFX,
		SoundBtn_SFX,
		MainMenu_BGM,
		BagAppear_SFX,
		LevelSelection_BGM,
		GamePlay_BGM,
		HelpDialog_SFX,
		TouchPad_SFX,
		WrongTouchPad_SFX,
		AriveCustomer_SFX,
		AriveItem_SFX,
		ReturnedItemArive_SFX,
		GenerateReceipt_SFX,
		AddCoins_SFX,
		ShowDialog_SFX,
		MS_Next_Btn,
		Level_Clicked_SFX,
		CashReturnCustomer_SFX,
		ScanItem_SFX,
		LevelSelectionMachine_SFX,
		CashIntoDrawer_SFX,
		Yes_SFX,
		No_SFX,
		HOME_SFX,
		ItemInBag_SFX,
		BagInTrolly_SFX,
		GP_Dialod_Appear_Disappear_SFX,
		LevelCompleted_SFX,
		LevelFailed_SFX,
		CongratulationDialog_SFX,
		DrawerTap_SFX,
		Cross_Btn_SFX,
		/// <summary>
		/// PlaySound has no case for None, so passing it does nothing, while DeactivateSoundEffect
		/// sends it to its default branch.
		/// </summary>
		None,
	}

	public enum GameVoiceOvers
	{
		VO_ReturnItem,
		VO_PriceEntry,
		VO_PressTotal,
		VO_TapCustomer,
		VO_ReceiveCash,

		None,
	}

	public static GameSounds gameSoundsEnum = GameSounds.None;
	public static GameVoiceOvers gameVoiceOversEnum = GameVoiceOvers.None;

	/// <summary>
	/// The first instance to wake becomes Instance and is kept across scene loads; any later copy,
	/// such as one in a reloaded scene, destroys its whole GameObject.
	/// </summary>
	void Awake()
	{
		//Checking the instance for singleton class
		if (Instance == null) 
		{
			Instance = this;
			// DontDestroyOnLoad only keeps root GameObjects, so this manager must sit at the top
			// of its hierarchy to persist.
			DontDestroyOnLoad(gameObject);
		}
		else if(Instance != this)
		{
			Destroy(gameObject);
		}
	}

	//Method to call and play each sound
	public void PlaySound(GameSounds sound)
	{
		// Each case sets its object active when sound is enabled and inactive when it is disabled,
		// so a call made with sound off also silences an object left active. SetActive(true) on an
		// object that is already active does not rerun its OnEnable callbacks.
		switch(sound)
		{
		case GameSounds.MainMenu_BGM:
			mmBGM.SetActive(IsSoundActivated());
			break;
		case GameSounds.LevelSelection_BGM:
			ssBGM.SetActive(IsSoundActivated());
			break;
		case GameSounds.GamePlay_BGM:
			gpBGM.SetActive(IsSoundActivated());
			break;
		case GameSounds.Click_SFX:
			clickSFX.SetActive(IsSoundActivated());
			break;
		case GameSounds.BagAppear_SFX:
			bagAppearSFX.SetActive(IsSoundActivated());
			break;
		case GameSounds.DialogSwoop_SFX:
			dialogSwoopSFX.SetActive(IsSoundActivated());
			break;
		case GameSounds.RateUs_SFX:
			rateUsSFX.SetActive(IsSoundActivated());
			break;
		case GameSounds.CongratulationDialog_SFX:
			congratulationDialogSFX.SetActive(IsSoundActivated());
			break;
		case GameSounds.CashReturnCustomer_SFX:
			cashReturnCustomerSFX.SetActive(IsSoundActivated());
			break;
		case GameSounds.SoundBtn_SFX:
			soundBtnSFX.SetActive(IsSoundActivated());
			break;
		case GameSounds.CashIntoDrawer_SFX:
			cashIntoDrawerSFX.SetActive(IsSoundActivated());
			break;
		case GameSounds.DrawerTap_SFX:
			drawerTapSFX.SetActive(IsSoundActivated());
			break;
		case GameSounds.Play_SFX:
			playSFX.SetActive(IsSoundActivated());
			break;
		case GameSounds.LevelSelectionMachine_SFX:
			levelSelectionMachineSFX.SetActive(IsSoundActivated());
			break;
		case GameSounds.Yes_SFX:
			yesSFX.SetActive(IsSoundActivated());
			break;
		case GameSounds.No_SFX:
			noSFX.SetActive(IsSoundActivated());
			break;
		case GameSounds.HelpDialog_SFX:
			helpDialogSFX.SetActive(IsSoundActivated());
			break;
		case GameSounds.HOME_SFX:
			homeSFX.SetActive(IsSoundActivated());
			break;
		case GameSounds.ItemInBag_SFX:
			itemInBagSFX.SetActive(IsSoundActivated());
			break;
		case GameSounds.BagInTrolly_SFX:
			bagInTrollySFX.SetActive(IsSoundActivated());
			break;
		case GameSounds.LevelCompleted_SFX:
			levleCompletedSFX.SetActive(IsSoundActivated());
			break;
		case GameSounds.LevelFailed_SFX:
			levelFailedSFX.SetActive(IsSoundActivated());
			break;
		case GameSounds.MS_Next_Btn:
			msNextBtnSFX.SetActive(IsSoundActivated());
			break;	
		case GameSounds.Level_Clicked_SFX:
			mslevelClickedSFX.SetActive(IsSoundActivated());
			break;
		case GameSounds.GP_Dialod_Appear_Disappear_SFX:
			gpDialogAppDisApp.SetActive(IsSoundActivated());
			break;
		case GameSounds.Cross_Btn_SFX:
			crossBtnSFX.SetActive(IsSoundActivated());
			break;
		case GameSounds.ScanItem_SFX:
			scanItemSFX.SetActive(IsSoundActivated());
			break;
		case GameSounds.TouchPad_SFX:
			touchPadSFX.SetActive(IsSoundActivated());
			break;
		case GameSounds.WrongTouchPad_SFX:
			wrongtouchPadSFX.SetActive(IsSoundActivated());
			break;
		case GameSounds.AriveCustomer_SFX:
			ariveCustomerSFX.SetActive(IsSoundActivated());
			break;
		case GameSounds.AriveItem_SFX:
			ariveItemSFX.SetActive(IsSoundActivated());
			break;
		case GameSounds.ReturnedItemArive_SFX:
			returnedItemArriveSFX.SetActive(IsSoundActivated());
			break;
		case GameSounds.GenerateReceipt_SFX:
			generateReceiptSFX.SetActive(IsSoundActivated());
			break;
		case GameSounds.AddCoins_SFX:
			addCoinsSFX.SetActive(IsSoundActivated());
			break;
		case GameSounds.ShowDialog_SFX:
			showDialogsSFX.SetActive(IsSoundActivated());
			break;
		}
			
	}

	//Voice overs are currently not played
	public void PlayVoicOver(GameVoiceOvers voiceOver)
	{
	}

	//Method to deactivate sound effects to resume or stop the music accordingly
	public void DeactivateSoundEffect()
	{
		if (selectedSound != null)
			selectedSound.SetActive(false);
	}

	//Deactivate the specific sound
	public void DeactivateSoundEffect(GameSounds sound)
	{
		// Only the three music values have their own object here; every other value, including any
		// effect and None, falls to the default branch, which deactivates showDialogsSFX.
		switch(sound)
		{
		case GameSounds.MainMenu_BGM:
			mmBGM.SetActive(false);
			break;
		case GameSounds.LevelSelection_BGM:
			ssBGM.SetActive(false);
			break;
		case GameSounds.GamePlay_BGM:
			gpBGM.SetActive(false);
			break;
		default:
			showDialogsSFX.SetActive(false);
			break;
		}
	}


	//Method to save the sound status in the local sotrage
	public void ActivateSounds(bool shouldActivate)
	{
		//Saving Song Mute status in PlayerPrefs for furthur use
		PlayerPrefs.SetInt(pref_soundEnabled, shouldActivate ? 1:0);
		// Save writes the new value to disk at once instead of waiting for a normal application
		// quit.
		PlayerPrefs.Save();
		// Deactivating this GameObject disables the manager's own components and any children
		// under it, but its methods can still be called through Instance.
		UpdateSoundsStatus(shouldActivate);
	}

	//Method to inactivate all the sounds in the game
	private void UpdateSoundsStatus(bool status)
	{
		//Inactivating the game object which has all the sounds
		gameObject.SetActive(status);
	}

	//Method to check whether the sound is enabled or disabled
	public bool IsSoundActivated()
	{
		// GetInt falls back to 1 when the key has never been written, so sound starts enabled on a
		// first run; any stored value other than 1, not only 0, reads as disabled.
		bool returnValue = false;
		//If 1 is found in local strogae we return true to activate sounds and false if sounds are to be inactivated
		if(PlayerPrefs.GetInt(pref_soundEnabled, 1) == 1)
		{
			returnValue = true;
		}
			
		return returnValue;
	}
		
}
