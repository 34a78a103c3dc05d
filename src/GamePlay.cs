/*
 * Builds the gameplay screen and runs its tutorial pointers and dialogs. Start resets the racks,
 * dialog, store and machine lock, then takes one of three paths. It shows the POS trial, or it
 * sends a level above 2 through GameManager.ItemsPurchasedChecker so an unbought store item is
 * offered first, or it goes straight to SetupScene. SetupScene picks the manual or POS machine
 * sprite, shows locked racks on late levels and hands off to GameManager.LoadLevel. The hand and
 * return-cash pointers loop through iTween completion callbacks and Invoke until their Stop
 * methods run, and the tap pointer alternates sprites the same way until HidePointer.
 */
using UnityEngine;
using UnityEngine.UI;

public class GamePlay : MonoBehaviour
{

    Customer customerObj;               // Current game customer
    Level levelObj;                     // Current game level
    Item itemObj;                       // Current game element(item)      
    private int currectLevel;
    public GameObject _machineBarAnimation;
    private GameObject customer;        // Current customer which is loaded on the scene 
    private GameObject item;            // Current element(item) which is loaded on the scene 
    public GameObject dialog;
    public GameObject handPointer;
    public GameObject tapPointer;
    public GameObject returnCashPointer;
    public GameObject cardMachineLocker;
    public GameObject gameStore;
    private Vector3 tapPointerPos;
    private Vector3 returnCashPointerSrcPos;
    private Vector3 returnCashPointerDestPos;
    private int totalLevels;
    private int currentLevelId;

    Vector3 handPointerSrcPos = Vector3.zero;
    Vector3 handPointerDestPos = Vector3.zero;
    private int currectMachine;
    private bool shouldStopPointer = false;
    public bool shouldAutoComplete = false;
    public bool shouldAutoCollect = false;

    // Racks Variables
    public GameObject _bakeryRack, _toyRack, _candyRack;
    public GameObject _bakeryRackLock, _toyRackLock, _candyRackLock;

    public static GamePlay Instance { get; private set; }

    void Start()
    {
        Instance = this;
        _machineBarAnimation.SetActive(false);
        SoundsManager.Instance.DeactivateSoundEffect(SoundsManager.GameSounds.LevelSelection_BGM);
        SoundsManager.Instance.DeactivateSoundEffect(SoundsManager.GameSounds.MainMenu_BGM);
        _bakeryRack.SetActive(false);
        _bakeryRackLock.SetActive(false);
        _toyRack.SetActive(false);
        _toyRackLock.SetActive(false);
        _candyRack.SetActive(false);
        _candyRackLock.SetActive(false);
        GameStore.Instance.onCoinStoreFromItemStore = false;
        dialog.SetActive(false);
        gameStore.SetActive(false);
        // The card machine lock is removed once two or more machines are unlocked; SetupScene
        // repeats this check and also removes the lock during a daily bonus.
        if (GameManager.Instance.GetUnlockedMachines() >= 2)
        {
            cardMachineLocker.SetActive(false);
        }
        SoundsManager.Instance.PlaySound(SoundsManager.GameSounds.GamePlay_BGM);

        // POSTutorial reads 0 both when the key is unset and when it is stored as 0, so level 7
        // shows the POS trial until the key holds another value. This branch calls neither
        // ItemsPurchasedChecker nor SetupScene.
        if (GameManager.Instance.GetCurrentLevel() == 7 && PlayerPrefs.GetInt("POSTutorial") == 0 && DailyBonusHandler.Instance.GetDailyBonusStatus() == (int)DailyBonusHandler.DailyBonusState.DeActivate)
        {
            GameDialogs.Instance.ShowPOSTrial(true);
        }
        else if (GameManager.Instance.GetCurrentLevel() > 2 && DailyBonusHandler.Instance.GetDailyBonusStatus() == (int)DailyBonusHandler.DailyBonusState.DeActivate)
        {
            // Setting the flag before the call makes ItemsPurchasedChecker take its store-entry
            // path, which ends either in the item store or in SetupScene.
            LevelSelection.Instance.onItemSToreFromMachineSelection = true;
            GameManager.Instance.ItemsPurchasedChecker();
        }
        else
        {
            SetupScene();
        }
    }

    public void SetupScene()
    {
        if (GameManager.Instance.GetUnlockedMachines() >= 2 || DailyBonusHandler.Instance.GetDailyBonusStatus() == (int)DailyBonusHandler.DailyBonusState.Activated)
        {
            cardMachineLocker.SetActive(false);
        }
        // Clearing the flag here makes the checker run at the end of this level take the
        // level-complete path.
        LevelSelection.Instance.onItemSToreFromMachineSelection = false;
        currectLevel = GameManager.Instance.GetCurrentLevel();

        // After level 20, all three racks appear together with their locks, and nothing here
        // removes the locks.
        if (currectLevel > 20 && DailyBonusHandler.Instance.GetDailyBonusStatus() == (int)DailyBonusHandler.DailyBonusState.DeActivate)
        {
            _bakeryRack.SetActive(true);
            _bakeryRackLock.SetActive(true);
            _toyRack.SetActive(true);
            _toyRackLock.SetActive(true);
            _candyRack.SetActive(true);
            _candyRackLock.SetActive(true);
        }
        GameObject laneBg = GameObject.Find("Machine");
        // posID becomes 3 when the level is above 6 or a daily bonus is active, and also at least
        // three machines are unlocked, POSTutorial is 0 or a daily bonus is active. Otherwise it
        // stays 1. For example, level 8 with two machines and POSTutorial at 1 stays on 1 and
        // shows the bar animation.
        int posID = 1;

        int posT = PlayerPrefs.GetInt("POSTutorial");

        if (GameManager.Instance.GetCurrentLevel() > 6 || DailyBonusHandler.Instance.GetDailyBonusStatus() == (int)DailyBonusHandler.DailyBonusState.Activated)
        {
            if (GameManager.Instance.GetUnlockedMachines() >= 3 || posT == 0 || DailyBonusHandler.Instance.GetDailyBonusStatus() == (int)DailyBonusHandler.DailyBonusState.Activated)
            {
                posID = 3;
                
            }


        }
        if (posID == 1)
        {
            _machineBarAnimation.SetActive(true);
        }
        // The sprite name is ms_m followed by posID, and SetNativeSize resizes the image to that
        // sprite.
        Sprite frame02 = (Sprite)Resources.Load("2D/LevelSelection/ms_m" + posID, typeof(Sprite));
        laneBg.GetComponent<Image>().overrideSprite = frame02;
        laneBg.GetComponent<Image>().SetNativeSize();

        // During the level-7 POS trial, the level load waits 0.7 seconds behind the particle
        // effect.
        if (GameManager.Instance.GetCurrentLevel() == 7 && PlayerPrefs.GetInt("POSTutorial") == 0 && DailyBonusHandler.Instance.GetDailyBonusStatus() == (int)DailyBonusHandler.DailyBonusState.DeActivate)
        {
            ParticlesHandler.Instance.PlayPosTrialParticles();
            Invoke("LoadLevel", 0.7f);
        }
        else
        {
            LoadLevel();
        }
    }

    private void LoadLevel()
    {
        // The failure flag is cleared before GameManager.LoadLevel so the end-of-level check in
        // LoadCustomer starts from a level with no failed customer.
        GameManager.Instance.isCustomerFailed = false;
        GameManager.Instance.LoadLevel();
    }

    // Utlity Methods   
    public void ShowDialog(int dlgId)
    {
        // Swaps the sprite on the dialog's first child for gp_dlg- plus the id. If the dialog is
        // already visible, the show animation is replayed explicitly; otherwise the object is only
        // activated.
        Sprite img = (Sprite)Resources.Load("2D/GamePlay/gp_dialogs/gp_dlg-" + dlgId, typeof(Sprite));
        dialog.transform.GetChild(0).GetComponent<Image>().overrideSprite = img;
        dialog.transform.GetChild(0).GetComponent<Image>().SetNativeSize();

        if (dialog.activeInHierarchy)
        {
            dialog.GetComponent<Animator>().Play("anim_show_dlg");
        }
        else
        {
            dialog.SetActive(true);
        }
    }

    public void ShowDialog(SoundsManager.GameVoiceOvers voiceOver)
    {
        // Works like the int overload, but the sprite name uses the enum member's name, and the
        // matching voice-over plays afterwards.
        Sprite img = (Sprite)Resources.Load("2D/GamePlay/gp_dialogs/gp_dlg-" + voiceOver, typeof(Sprite));
        dialog.transform.GetChild(0).GetComponent<Image>().overrideSprite = img;
        dialog.transform.GetChild(0).GetComponent<Image>().SetNativeSize();

        if (dialog.activeInHierarchy)
        {
            dialog.GetComponent<Animator>().Play("anim_show_dlg");
        }
        else
        {
            dialog.SetActive(true);
        }

        SoundsManager.Instance.PlayVoicOver(voiceOver);
    }

    public void HideDialog()
    {
        // Only plays the hide animation; the dialog object stays active, which is why ShowDialog
        // checks activeInHierarchy.
        dialog.GetComponent<Animator>().Play("anim_hide_dlg");
    }

    // Teaching Hand    
    public void ShowHandIndicator(string src, string dest)
    {
        // Each call looks up both objects by name with GameObject.Find and uses only their current
        // positions.
        Vector3 _src = GameObject.Find(src).transform.position;
        Vector3 _dest = GameObject.Find(dest).transform.position;
        ShowHandIndicator(_src, _dest);
    }

    public void ShowHandIndicator(Vector3 src, Vector3 dest)
    {
        // The endpoints are kept so RepeatePointer can restart the same move.
        handPointerSrcPos = src;
        handPointerDestPos = dest;

        handPointer.transform.position = handPointerSrcPos;
        handPointer.SetActive(true);
        // iTween calls PointerReached on this object, which hides the hand and loops it after one
        // second until StopPointer stops the move and cancels the repeat.
        iTween.MoveTo(handPointer, iTween.Hash("x", handPointerDestPos.x, "y", handPointerDestPos.y, "time", 2, "onComplete", "PointerReached", "oncompletetarget", gameObject));
    }

    private void PointerReached()
    {
        handPointer.SetActive(false);
        Invoke("RepeatePointer", 1.0f);
    }

    private void RepeatePointer()
    {
        ShowHandIndicator(handPointerSrcPos, handPointerDestPos);
    }

    public void StopPointer()
    {
        // A move still in flight is stopped too, so it never reaches PointerReached.
        iTween.Stop(handPointer);
        CancelInvoke("RepeatePointer");
        handPointer.SetActive(false);
    }

    // Tap Pointer 
    public void ShowTapPointer(Vector3 pos)
    {
        tapPointer.transform.position = pos;
        tapPointer.SetActive(true);
        // Alternates the two tap sprites every 0.2 seconds until HidePointer hides the object and
        // cancels the invokes.
        Invoke("TapPointerPressed", 0.2f);
    }

    private void TapPointerPressed()
    {
        Sprite _img = (Sprite)Resources.Load("2D/GamePlay/gp_extras/gp_tap-pointer-1", typeof(Sprite));
        tapPointer.GetComponent<Image>().overrideSprite = _img;
        Invoke("TapPointerUnPressed", 0.2f);
    }

    private void TapPointerUnPressed()
    {
        Sprite _img = (Sprite)Resources.Load("2D/GamePlay/gp_extras/gp_tap-pointer-2", typeof(Sprite));
        tapPointer.GetComponent<Image>().overrideSprite = _img;
        Invoke("TapPointerPressed", 0.2f);
    }

    public void HidePointer()
    {
        // Stops the tap animation but only hides the hand; it cancels neither RepeatePointer nor
        // the iTween move, which StopPointer does.
        handPointer.SetActive(false);
        tapPointer.SetActive(false);
        CancelInvoke("TapPointerPressed");
        CancelInvoke("TapPointerUnPressed");
    }

    // Return Cash Pointer    
    public void ShowReturnCashHandIndicator(Vector3 src, Vector3 dest)
    {
        // Mirrors the hand pointer loop with its own object and invoke name, so both pointers can
        // run at once and each Stop method ends only its own loop.
        returnCashPointer.SetActive(true);
        returnCashPointerSrcPos = src;
        returnCashPointerDestPos = dest;

        returnCashPointer.transform.position = returnCashPointerSrcPos;
        iTween.MoveTo(returnCashPointer, iTween.Hash("x", returnCashPointerDestPos.x, "y", returnCashPointerDestPos.y, "time", 2, "onComplete", "ReturnCashPointerReached", "oncompletetarget", gameObject));
    }

    private void ReturnCashPointerReached()
    {
        returnCashPointer.SetActive(false);
        Invoke("RepeateReturnCashPointer", 1.0f);
    }

    private void RepeateReturnCashPointer()
    {
        ShowReturnCashHandIndicator(returnCashPointerSrcPos, returnCashPointerDestPos);
    }

    public void StopReturnCashPointer()
    {
        iTween.Stop(returnCashPointer);
        CancelInvoke("RepeateReturnCashPointer");
        returnCashPointer.SetActive(false);
    }

    // Activates in Store at the end of each level cycle   
    public void ActivateStore(bool shouldActivate)
    {
        // The coin-store flag is cleared whether the store is being opened or closed.
        GameStore.Instance.onCoinStoreFromItemStore = false;
        gameStore.SetActive(shouldActivate);
    }

    public void HideGameElements(bool autocmplt)
    {
        // Clears cash and calculator state and hides the gameplay elements, pointers and dialog,
        // then passes autocmplt to ItemController.UpdateCashForPowerUp as the last step.
        CashManager.Instance.ClearData();
        CashManager.Instance.ResetCalculator();
        CustomerCashHandler.Instance.HideNotes();
        CashDenomination.Instance.HideCashDenimination();
        CashManager.Instance.HideCashReceived();
        CashManager.Instance.RemoveDrawer();
        ItemController.Instance.HideItem();
        Instance.HidePointer();
        CardHandler.Instance.DeactivateMachine();
        UserManual.Instance.HideHelp();
        Instance.HideDialog();
        CashManager.Instance.HideCalculator();
        ItemController.Instance.UpdateCashForPowerUp(autocmplt);
    }
}
