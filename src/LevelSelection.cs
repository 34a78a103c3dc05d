/*
 * Runs the level-selection scene: at start it reveals unlocked level buttons and machines, places
 * a trolley image on the path spot of the last unlocked level, and waits for a level touch. A
 * touch on another level first moves the trolley along the spot path with iTween, and
 * TrollyReached then continues the flow that a touch on the trolley's own level takes at once: an
 * optional rewarded-video dialog, then NavigateLevel, which swaps to the machine-selection panel
 * and shows either an offer dialog or an interstitial. Buttons route through MenuHandler by name,
 * and Next leaves for a game scene. Progress and offer rotation live in PlayerPrefs and
 * GameManager, whose currentSpotId MoveTrolly steps one spot at a time; several steps are chained
 * with Invoke by method name, so renaming those methods breaks the chain without a compile error.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelSelection : MonoBehaviour {

    /// <summary>
    /// Loads the GamePlay scene when Next is pressed on a level outside 3 to 7.
    /// </summary>
    public SceneLoader _sceneLoaderObj;

    public GameObject gameStore;

    /// <summary>
    /// Assigned in Start, not Awake, so other objects' Awake methods in this scene cannot rely on
    /// it.
    /// </summary>
    public static LevelSelection Instance { get; private set; }

    public CameraMover cameraMoverScript;
    /// <summary>
    /// allLevels children carry numeric names read as level numbers, each with a first child whose
    /// numeric name is a spot id; allSpots holds the spot positions, spot id N being child N - 1 as
    /// MoveTrolly reads them.
    /// </summary>
    public Transform allMachines, allLevels, allSpots;
    public GameObject noVideoAvlblTxt;

    /// <summary>
    /// Panels switched as the scene moves from level selection to machine selection; whether
    /// offerDialog is open is also kept in isOfferDialogActive.
    /// </summary>
    public GameObject machineSelection, levelSelection, loadingScreen, rewardedVideoDlg, offerDialog;
    public Image offerDialogText, offerDialogTitle;
    public GameObject offerDialogButton;
    GameObject spots;

    public CameraMover cameraMove;
    /// <summary>
    /// Gate for the GameObject overload of GotItButtonClickListener; cleared while a level choice,
    /// trolley move or dialog is in progress and set again by TrollyReached, HideOffer or Escape.
    /// </summary>
    public bool canTouchLevel = true;

    /// <summary>
    /// Level number whose "MustShowVideoDialog" key is read and cleared; each level choice sets it
    /// before the dialog can open.
    /// </summary>
    private int checkVideoDialog = 1;

    /// <summary>
    /// One button per level; a button is unlocked when its index is below the unlocked-level count,
    /// so index 0 opens first.
    /// </summary>
    public DialogButton[] ButtonsArray;
    public GameObject machineInfoDialogue,
     buyMachineDialogue,
    itemStoreDialog,
    newStar,
    coinstore,
    itemStoredialg,
    congratulationDialog,
    nextButton;

    public bool isOnMachineSelection, onItemSToreFromMachineSelection;

    /// <summary>
    /// Read from GameManager in Start and again in NavigateLevel; Next uses it to pick the scene to
    /// load.
    /// </summary>
    private int currentLvl;
    /// <summary>
    /// Level the trolley stands at; a touch on this level proceeds at once, a touch on another
    /// moves the trolley first.
    /// </summary>
    private int presentLvl;
    public Image trolly;
    private Button recentUnlockedLvl;
    public Button _SelectLevelButton;
    /// <summary>
    /// Passed to iTween as a speed rather than a duration, so longer paths take longer.
    /// </summary>
    public int trollySpeed = 50;
    /// <summary>
    /// isMachineSelection decides what Escape does; isOfferDialogActive makes Next do nothing while
    /// the offer is open.
    /// </summary>
    private bool isMachineSelection, isLevelSelected, isOfferDialogActive;
    private bool isRewardedVideoAvailable;
    /// <summary>
    /// Set when a touch starts a trolley move, so TrollyReached continues into the level flow
    /// instead of only re-enabling touch.
    /// </summary>
    private bool shoulsNavigateLevel;
    /// <summary>
    /// Overwritten in Awake by the component found by tag, so any value set in the Inspector is
    /// replaced.
    /// </summary>
    public LanletraPlugin _lanletraPlugin;
    #region MONO_FUNCTIONS

    /// <summary>
    /// Subscribes to a static event, so the handler stays attached until it is removed;
    /// NavigateLevel, OnRewardedVideoClosed and OnDisable remove it, and going back from machine
    /// selection adds it again.
    /// </summary>
    private void Awake()
    {
        // The scene must hold an object tagged "LanletraPlugin" with this component, or the
        // GetComponent call fails with an exception.
        _lanletraPlugin = GameObject.FindGameObjectWithTag("LanletraPlugin").GetComponent<LanletraPlugin>();
		_lanletraPlugin.HideNativeAd ();
        // Preloads the interstitial and rewarded video that ShowOfferDialog and the Yes button use
        // later.
        _lanletraPlugin.LoadAdmobInterstitialLevelSelection();
        _lanletraPlugin.LoadRewardedVideoLS();
        LanletraPlugin.onRewardedVideoAdClosedEvent += OnRewardedVideoClosed;
    }

    void Start()
    {
        Instance = this;
        SoundsManager.Instance.DeactivateSoundEffect(SoundsManager.GameSounds.MainMenu_BGM);
        SoundsManager.Instance.DeactivateSoundEffect(SoundsManager.GameSounds.GamePlay_BGM);
        SoundsManager.Instance.PlaySound(SoundsManager.GameSounds.LevelSelection_BGM);        
        cameraMove.DisableScrolling();

        // Touch stays off while the trolley is placed; the check below or TrollyReached turns it
        // back on.
        canTouchLevel = false;

        // UnlockLevels hooks the level buttons' touch event and hides their second and third
        // children before any touch can arrive.
        UnlockLevels();
        UnlockMachines();
        levelSelection.SetActive(true);
        machineSelection.SetActive(false);
        loadingScreen.SetActive(false);
        rewardedVideoDlg.SetActive(false);
        offerDialog.SetActive(false);
        buyMachineDialogue.SetActive(false);
        machineInfoDialogue.SetActive(false);
        coinstore.SetActive(false);
        congratulationDialog.SetActive(false);
        itemStoredialg.SetActive(false);
        gameStore.SetActive(false);
        SoundsManager.Instance.PlaySound(SoundsManager.GameSounds.LevelSelection_BGM);
        // Read before ActivateTrolly, which uses it to pick recentUnlockedLvl.
        currentLvl = GameManager.Instance.GetCurrentLevel();
        ActivateTrolly();
        // Scrolling and touch are turned on here only when the current level equals the unlocked
        // count and is above zero. MoveTrolly has just disabled scrolling, so in that case it is
        // re-enabled while the trolley may still be moving; otherwise both stay off until
        // TrollyReached runs.
        if (currentLvl != GameManager.Instance.GetUnlockedLevels())
        {
            if (currentLvl > 0)
            {
            }
        }
        else
        {
            if (currentLvl > 0)
            {
                cameraMove.EnableScrolling();
                canTouchLevel = true;
            }
        }

        newStar.SetActive(false);
        machineInfoDialogue.SetActive(false);
        buyMachineDialogue.SetActive(false);
        // Child 8 of machineSelection starts hidden; NavigateLevel shows it for level 7 and up
        // with at most two machines, and HidePOSBuyDialogue hides it again.
        machineSelection.GetComponent<Transform>().GetChild(8).gameObject.SetActive(false);

        noVideoAvlblTxt.SetActive(false);

        #region default prefVariables

        SetDefaultPrefs();

        #endregion
    }

    /// <summary>
    /// Writes first-run values only for keys that are missing, so stored values are never
    /// overwritten. For the Bought flags 1 means not yet bought and the purchase callbacks store 2;
    /// CallBackFunctionNo starts at 0, which BuyOffer ignores until SetPrefForOfferDialogs copies a
    /// real offer number in.
    /// </summary>
    void SetDefaultPrefs()
    {
        if (!PlayerPrefs.HasKey("SetVideoDialogValues"))
        {
            PlayerPrefs.SetInt("SetVideoDialogValues", 1);
            // Turns the video dialog on for levels 1 to 30; a higher level has no key, reads as 0
            // and never gets the dialog.
            for (int i = 1; i <= 30; i++)
                PlayerPrefs.SetInt("MustShowVideoDialog" + i, 1);
        }
        if (!PlayerPrefs.HasKey("StarterPackOfferDialogCount"))
            PlayerPrefs.SetInt("StarterPackOfferDialogCount", 1);
        if (!PlayerPrefs.HasKey("SpecialDiscountOfferDialogCount"))
            PlayerPrefs.SetInt("SpecialDiscountOfferDialogCount", 1);
        if (!PlayerPrefs.HasKey("PremiumOfferDialogCount"))
            PlayerPrefs.SetInt("PremiumOfferDialogCount", 1);
        if (!PlayerPrefs.HasKey("OfferToBeShownName"))
        {
            PlayerPrefs.SetInt("OfferToBeShownName", 1);
            PlayerPrefs.Save();
        }
        if (!PlayerPrefs.HasKey("StarterPackBought"))
            PlayerPrefs.SetInt("StarterPackBought", 1);
        if (!PlayerPrefs.HasKey("SpecialDiscountBought"))
            PlayerPrefs.SetInt("SpecialDiscountBought", 1);
        if (!PlayerPrefs.HasKey("PremiumOfferBought"))
            PlayerPrefs.SetInt("PremiumOfferBought", 1);
        if (!PlayerPrefs.HasKey("CallBackFunctionNo"))
            PlayerPrefs.SetInt("CallBackFunctionNo", 0);

        PlayerPrefs.Save();
    }

    /// <summary>
    /// Places the trolley at scene start. With more than one level unlocked, presentLvl is the
    /// number in the name of child (unlocked - 1) of allLevels, and the target spot is the number
    /// in that child's first child's name; with 4 unlocked, child 3 supplies both. With one level
    /// or none, both values come from child 0's own name.
    /// </summary>
    private void ActivateTrolly()
    {
        int pos = 0;
        int unLockedLevels = GameManager.Instance.GetUnlockedLevels();
        if (unLockedLevels > 1)
        {
            // Children are named from 1, so level currentLvl is the child at currentLvl - 1.
            recentUnlockedLvl = allLevels.GetChild(currentLvl - 1).GetComponent<Button>();
            // int.Parse throws on a non-numeric name, so these children must be named with digits
            // only.
            presentLvl = int.Parse(allLevels.GetChild(unLockedLevels-1).transform.name);
            pos = int.Parse(allLevels.GetChild(unLockedLevels-1).transform.GetChild(0).name);
            MoveTrolly(pos);
        }
        else
        {
            presentLvl = int.Parse(allLevels.GetChild(0).name);
            pos = int.Parse(allLevels.GetChild(0).name);
            recentUnlockedLvl = allLevels.GetChild(0).GetComponent<Button>();
            MoveTrolly(pos);
        }
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            SoundsManager.Instance.PlaySound(SoundsManager.GameSounds.HOME_SFX);
            // Escape leaves for the main menu from level selection. From machine selection it
            // returns to level selection, reloads the ads that NavigateLevel used and listens for
            // the video again.
            if (!isMachineSelection)
            {
                canTouchLevel = true;
                cameraMove.EnableScrolling();
                // Application.LoadLevel loads by scene name, so "MainMenu" must be a scene in the
                // build.
                Application.LoadLevel("MainMenu");
            }
            else
            {
                _lanletraPlugin.LoadAdmobInterstitialLevelSelection();
                _lanletraPlugin.HideNativeAd();
                _lanletraPlugin.LoadRewardedVideoLS();
                // NavigateLevel removed this handler on the way into machine selection, so it is
                // added back for the next video on this screen.
                LanletraPlugin.onRewardedVideoAdClosedEvent += OnRewardedVideoClosed;
                canTouchLevel = true;
                cameraMove.EnableScrolling();
                isMachineSelection = false;
                machineSelection.SetActive(false);
                _SelectLevelButton.gameObject.SetActive(true);
                levelSelection.SetActive(true);
                rewardedVideoDlg.SetActive(false);
                offerDialog.SetActive(false);
                machineSelection.GetComponent<Transform>().GetChild(8).gameObject.SetActive(false);
                machineInfoDialogue.SetActive(false);
                coinstore.SetActive(false);

                congratulationDialog.SetActive(false);
                itemStoredialg.SetActive(false);
            }
        }
    }
    #endregion

    #region MENU_HANDLER

    /// <summary>
    /// Single click handler for the scene's buttons, dispatched on the button's GameObject name; a
    /// name with no case does nothing. Machine numbers come from the second character of a
    /// machineSelection child name: name[1] + "" turns that char into a string for int.Parse, so a
    /// child named "M2" gives 2, and only one digit is read.
    /// </summary>
    public void MenuHandler(Button button)
    {

        switch (button.name)
        {
            case "M1":
                {
                    SoundsManager.Instance.PlaySound(SoundsManager.GameSounds.LevelSelectionMachine_SFX);
                    // Machine 1 counts as unlocked once the current level is anything but 0.
                    if (currentLvl != 0)
                    {
                        CreateMachineInfoDialogueUnLocked(int.Parse(machineSelection.GetComponent<Transform>().GetChild(1).GetChild(0).name[1] + ""));
                    }
                    break;
                }
            case "M2":
                {
                    SoundsManager.Instance.PlaySound(SoundsManager.GameSounds.LevelSelectionMachine_SFX);
                    if (GameManager.Instance.GetUnlockedMachines() >= 2)
                    {
                        CreateMachineInfoDialogueUnLocked(int.Parse(machineSelection.GetComponent<Transform>().GetChild(1).GetChild(1).name[1] + ""));
                    }
                    else
                    {
                        CreateMachineInfoDialogueLocked(int.Parse(machineSelection.GetComponent<Transform>().GetChild(1).GetChild(1).name[1] + ""));
                    }
                    break;
                }

            case "M3":
                {
                    SoundsManager.Instance.PlaySound(SoundsManager.GameSounds.LevelSelectionMachine_SFX);
                    if (GameManager.Instance.GetUnlockedMachines() >= 3)
                    {
                        CreateMachineInfoDialogueUnLocked(int.Parse(machineSelection.GetComponent<Transform>().GetChild(1).GetChild(2).name[1] + ""));
                    }
                    else
                    {
                        // Past level 6 a locked third machine shows no dialog at all.
                        if (GameManager.Instance.GetCurrentLevel() <= 6)
                        {
                            CreateMachineInfoDialogueLocked(int.Parse(machineSelection.GetComponent<Transform>().GetChild(1).GetChild(2).name[1] + ""));
                        }
                    }
                    break;
                }


            case "HideMachineInfoDialogue":
                {
                    SoundsManager.Instance.PlaySound(SoundsManager.GameSounds.Click_SFX);

                    machineInfoDialogue.SetActive(false);
                    // The third machine's button is made clickable again whenever this dialog
                    // closes.
                    machineSelection.GetComponent<Transform>().GetChild(1).GetChild(2).GetComponent<Button>().interactable = true;

                    // Child 2, hidden by CreateMachineInfoDialogueUnLocked, comes back only when
                    // the level is at most 6 or three machines are unlocked.
                    if (GameManager.Instance.GetCurrentLevel() <= 6 || GameManager.Instance.GetUnlockedMachines() >= 3)
                    {
                        machineSelection.GetComponent<Transform>().GetChild(2).gameObject.SetActive(true);
                    }
                    break;
                }

            case "HideBuyMachineDialogue":
                {
                    SoundsManager.Instance.PlaySound(SoundsManager.GameSounds.Click_SFX);
                    buyMachineDialogue.SetActive(false);
                    if (GameManager.Instance.GetCurrentLevel() <= 6 || GameManager.Instance.GetUnlockedMachines() >= 3)
                    {
                        machineSelection.GetComponent<Transform>().GetChild(2).gameObject.SetActive(true);
                    }
                    break;
                }

            case "HidePOSBuyDialogue":
                {
                    SoundsManager.Instance.PlaySound(SoundsManager.GameSounds.Click_SFX);
                    // Brings child 2 back, hides child 8 and shows the NewStar button in its
                    // place.
                    machineSelection.GetComponent<Transform>().GetChild(2).gameObject.SetActive(true);
                    machineSelection.GetComponent<Transform>().GetChild(8).gameObject.SetActive(false);
                    newStar.SetActive(true);
                    break;
                }

            case "NewStar":
                {
                    SoundsManager.Instance.PlaySound(SoundsManager.GameSounds.Click_SFX);
                    // Opens the item store without the Next button and records that it was opened
                    // from machine selection.
                    itemStoreDialog.SetActive(true);
                    nextButton.SetActive(false);
                    machineSelection.GetComponent<Transform>().GetChild(2).gameObject.SetActive(false);
                    isOnMachineSelection = true;
                    break;
                }

            case "Next":
                {
                    // Ignored while the offer dialog is open; HideOffer, which the purchase
                    // callbacks also call, clears the flag.
                    if (!isOfferDialogActive)
                    {
                        SoundsManager.Instance.PlaySound(SoundsManager.GameSounds.MS_Next_Btn);
                        loadingScreen.SetActive(true);

                        // Levels 3 to 7 load the StockItems scene directly, other levels load
                        // GamePlay through the scene loader; both paths first store TutorialPreReq
                        // as 0.
                        if (currentLvl >= 3 && currentLvl <= 7)
                        {
                            PlayerPrefs.SetInt("TutorialPreReq", 0);
                            PlayerPrefs.Save();
                            Application.LoadLevel("StockItems");
                        }
                        else
                        {
                            PlayerPrefs.SetInt("TutorialPreReq", 0);
                            PlayerPrefs.Save();
                            _sceneLoaderObj.LoadLevel("GamePlay");
                        }
                    }
                    break;
                }

            case "Yes":
                {
                    SoundsManager.Instance.PlaySound(SoundsManager.GameSounds.Yes_SFX);
                    rewardedVideoDlg.SetActive(false);
                    // The flag for this level is cleared before the video check, so the dialog is
                    // offered only once per level whether or not a video plays.
                    PlayerPrefs.SetInt("MustShowVideoDialog" + checkVideoDialog, 0);
                    PlayerPrefs.Save();
                    // When a video plays, OnRewardedVideoClosed grants the reward and calls
                    // NavigateLevel. Otherwise the no-video text shows for one second,
                    // HideNoVideoText plays its closing animation and NavigateLevel follows one
                    // second later, two seconds in all.
                    if (_lanletraPlugin.isRewardedVideoAvailable())
                    {
                        isRewardedVideoAvailable = false;
                        CameraMover.Instance.isScrollingEnabled = false;
                        _lanletraPlugin.ShowRewardedVideo();
                    }
                    else
                    {
                        noVideoAvlblTxt.SetActive(true);
                        noVideoAvlblTxt.GetComponent<Animation>().Play("noVideoText");
                        Invoke("HideNoVideoText", 1f);
                    }
                    break;
                }

            case "No":
                {
                    SoundsManager.Instance.PlaySound(SoundsManager.GameSounds.No_SFX);
                    rewardedVideoDlg.SetActive(false);
                    // The level's flag stays 1, so the dialog is offered again the next time this
                    // level is chosen.
                    Invoke("NavigateLevel", 0.5f);
                    break;
                }

            case "BuyOffer":
                {
                    SoundsManager.Instance.PlaySound(SoundsManager.GameSounds.Click_SFX);
                    // The product comes from CallBackFunctionNo, the offer number stored when the
                    // dialog was last set up: 1 starter pack, 2 discount offer, 3 premium offer;
                    // any other value buys nothing.
                    InAppStore _instance = new InAppStore();
                    if (PlayerPrefs.GetInt("CallBackFunctionNo") == 1)
                    {
                        _instance.purchaseInApp("cash_register_starterpack", "MachineSelection");
                    }
                    else if (PlayerPrefs.GetInt("CallBackFunctionNo") == 2)
                    {
                        _instance.purchaseInApp("cash_register_discountoffer", "MachineSelection");
                    }
                    else if (PlayerPrefs.GetInt("CallBackFunctionNo") == 3)
                    {
                        _instance.purchaseInApp("cash_register_premiumoffer", "MachineSelection");
                    }
                    break;
                }

            case "HideOffer":
                {
                    SoundsManager.Instance.PlaySound(SoundsManager.GameSounds.Cross_Btn_SFX);
                    HideOffer();
                    break;
                }

        }
    }

    /// <summary>
    /// Called through Invoke from the Yes case; both animation names must exist on the text's
    /// Animation component.
    /// </summary>
    private void HideNoVideoText()
    {
        noVideoAvlblTxt.GetComponent<Animation>().Play("NoVideoText2");
        Invoke("NavigateLevel", 1);
    }
    #endregion

    #region UNLOCKING_LEVELS_AND_MACHINES
    /// <summary>
    /// Hides the first child of each machine whose index is below the unlocked-machine count; with
    /// 2 unlocked, machines 0 and 1 lose it and the rest keep it. Nothing is shown again here, so a
    /// later call can only reveal more.
    /// </summary>
    public void UnlockMachines()
    {
        for (int i = 0; i < allMachines.childCount; i++)
        {
            if (i < GameManager.Instance.GetUnlockedMachines())
            {
                allMachines.GetChild(i).GetChild(0).gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// For each level index below the unlocked count, hides the button's second and third children
    /// and subscribes to its touch event. The GameObject overload of GotItButtonClickListener
    /// ignores a button whose second child is still active, so this hiding is what makes a level
    /// touchable there.
    /// </summary>
    private void UnlockLevels()
    {
        for (int i = 0; i < ButtonsArray.Length; i++)
        {
            if (i < GameManager.Instance.GetUnlockedLevels())
            {
                ButtonsArray[i].transform.GetChild(1).gameObject.SetActive(false);
                ButtonsArray[i].transform.GetChild(2).gameObject.SetActive(false);
                // The event's delegate type decides which overload binds; each call of this method
                // adds one more subscription per unlocked button.
                ButtonsArray[i].TouchDown_Click_Event += GotItButtonClickListener;
            }
        }
    }
    #endregion region

    #region SET_LEVEL_SELECTION

    /// <summary>
    /// Level choice that skips the trolley: it sets the current level and goes straight to the
    /// video dialog or NavigateLevel. ShouldShowAds 0 means ads are still on; the purchase
    /// callbacks set it to 1, after which the video dialog is never offered and NavigateLevel
    /// follows after one second.
    /// </summary>
    public void GotItButtonClickListener(int sender_level)
    {
        // Level touches wait until this choice is done, as they do after a touched level.
        canTouchLevel = false;
        checkVideoDialog = sender_level;
        GameManager.Instance.SetupCurrentLevel(sender_level);

        if ((PlayerPrefs.GetInt("ShouldShowAds") == 0))
        {
            SoundsManager.Instance.PlaySound(SoundsManager.GameSounds.Level_Clicked_SFX);
            if (PlayerPrefs.GetInt("MustShowVideoDialog" + checkVideoDialog) == 1)
            {
                ShowRewardedVideoDialog();
            }
            else
            {
                Invoke("NavigateLevel", 0.8f);
            }
        }
        else
        {
            SoundsManager.Instance.PlaySound(SoundsManager.GameSounds.Level_Clicked_SFX);
            Invoke("NavigateLevel", 1f);
        }
    }

    /// <summary>
    /// Level choice from a touched button whose name is its level number. A button whose second
    /// child is active, a touch while canTouchLevel is false, and a touch when GameManager reports
    /// no next level are all ignored.
    /// </summary>
    public void GotItButtonClickListener(GameObject sender)
    {

        if (sender.transform.GetChild(1).gameObject.activeInHierarchy)
        {
        }
        else if ((canTouchLevel) && (GameManager.Instance.NextLevelAvailable()))
        {
            // Blocks further touches and scrolling at once, before any delay or trolley move
            // starts.
            canTouchLevel = false;
            cameraMove.DisableScrolling();
            int level = int.Parse(sender.name);
            checkVideoDialog = int.Parse(sender.name);

            cameraMove.ObjectClicked(sender.transform);
            GameManager.Instance.SetupCurrentLevel(level);
            // The trolley already stands at this level, so the flow continues exactly as in the
            // int overload.
            if (level == presentLvl)
            {
                if ((PlayerPrefs.GetInt("ShouldShowAds") == 0))
                {
                    SoundsManager.Instance.PlaySound(SoundsManager.GameSounds.Level_Clicked_SFX);
                    if (PlayerPrefs.GetInt("MustShowVideoDialog" + checkVideoDialog) == 1)
                    {
                        ShowRewardedVideoDialog();
                    }
                    else
                    {
                        Invoke("NavigateLevel", 0.8f);
                    }
                }
                else
                {
                    SoundsManager.Instance.PlaySound(SoundsManager.GameSounds.Level_Clicked_SFX);
                    Invoke("NavigateLevel", 1f);
                }
            }
            else
            {
                // The trolley moves to the spot named by the button's first child, and
                // TrollyReached resumes the flow because shoulsNavigateLevel is set. With the
                // trolley at level 2 and a touch on level 5, presentLvl becomes 5 and the dialog
                // or NavigateLevel runs only after the tween ends.
                MoveTrolly(int.Parse(sender.transform.GetChild(0).name));
                presentLvl = level;
                shoulsNavigateLevel = true;
            }
        }
    }

    /// <summary>
    /// the function to be called
    /// </summary>
    /// <param name="spotId">the spod to which migancs has to goto</param>
    private void MoveTrolly(int spotId)
    {
        // Spot ids start at 1: moving forward reads child currentSpotId, which is spot
        // currentSpotId + 1, and moving back reads child currentSpotId - 2, which is spot
        // currentSpotId - 1. Each loop pass steps GameManager.currentSpotId by one, so it ends
        // equal to spotId. When spotId equals the current spot neither branch runs, and no tween
        // or TrollyReached call follows.
        cameraMove.DisableScrolling();
        int currentSpot = GameManager.Instance.currentSpotId;
        Vector3[] newPath = null;

        if (spotId < currentSpot)
        {
            // From spot 5 to spot 2 the path has 3 points, children 3, 2 and 1, that is spots 4, 3
            // and 2.
            newPath = new Vector3[(currentSpot - spotId)];
            for (int i = 0; i < newPath.Length; i++)
            {
                newPath[i] = allSpots.GetChild(GameManager.Instance.currentSpotId - 2).transform.position;
                GameManager.Instance.currentSpotId = GameManager.Instance.currentSpotId - 1;
            }
            // Two or more points go through an iTween path; a single point moves only x and y,
            // keeping the trolley's z. Both call TrollyReached on this object when done.
            if (newPath.Length >= 2)
            {
                iTween.MoveTo(trolly.gameObject, iTween.Hash("path", newPath, "easetype", iTween.EaseType.linear, "speed", (trollySpeed), "onComplete", "TrollyReached", "oncompletetarget", gameObject));
                GameManager.Instance.currentSpotId = spotId;
            }
            else
            {
                iTween.MoveTo(trolly.gameObject, iTween.Hash("x", newPath[0].x, "y", newPath[0].y, "easetype", iTween.EaseType.linear, "speed", (trollySpeed), "onComplete", "TrollyReached", "oncompletetarget", gameObject));
            }
        }
        if (spotId > currentSpot)
        {
            // From spot 3 to spot 6 the path reads children 3, 4 and 5, spots 4 to 6, and
            // currentSpotId ends at 6.
            newPath = new Vector3[(spotId - currentSpot)];
            for (int i = 0; i < newPath.Length; i++)
            {
                newPath[i] = allSpots.GetChild(GameManager.Instance.currentSpotId).transform.position;
                GameManager.Instance.currentSpotId = GameManager.Instance.currentSpotId + 1;
            }
            if (newPath.Length >= 2)
            {
                iTween.MoveTo(trolly.gameObject, iTween.Hash("path", newPath, "easetype", iTween.EaseType.linear, "speed", (trollySpeed), "onComplete", "TrollyReached", "oncompletetarget", gameObject));
                GameManager.Instance.currentSpotId = spotId;
            }
            else
            {
                iTween.MoveTo(trolly.gameObject, iTween.Hash("x", newPath[0].x, "y", newPath[0].y, "easetype", iTween.EaseType.linear, "speed", (trollySpeed), "onComplete", "TrollyReached", "oncompletetarget", gameObject));
            }
        }
    }

    /// <summary>
    /// this function contains functionality to be called after the migancs are at particular spot
    /// </summary>
    public void TrollyReached()
    {
        // A pending level choice continues with the same ads check as a direct touch, with the
        // dialog delayed 0.2 seconds; a move with nothing pending, such as the one from Start,
        // just hands back scrolling and touch.
        if (shoulsNavigateLevel)
        {
            shoulsNavigateLevel = false;
            if ((PlayerPrefs.GetInt("ShouldShowAds") == 0))
            {
                SoundsManager.Instance.PlaySound(SoundsManager.GameSounds.Level_Clicked_SFX);
                if (PlayerPrefs.GetInt("MustShowVideoDialog" + checkVideoDialog) == 1)
                {
                    Invoke("ShowRewardedVideoDialog", 0.2f);
                }
                else
                {
                    Invoke("NavigateLevel", 0.8f);
                }
            }
            else
            {
                SoundsManager.Instance.PlaySound(SoundsManager.GameSounds.Level_Clicked_SFX);
                Invoke("NavigateLevel", 1f);
            }
        }
        else
        {
            cameraMove.EnableScrolling();
            canTouchLevel = true;
        }
    }


    /// <summary>
    /// Freezes scrolling and touch while the dialog is open; its Yes and No buttons both lead on to
    /// NavigateLevel.
    /// </summary>
    void ShowRewardedVideoDialog()
    {
        CameraMover.Instance.DisableScrolling();
        canTouchLevel = false;
        rewardedVideoDlg.SetActive(true);
    }

    /// <summary>
    /// Leaves level selection for machine selection. The video handler is removed first and
    /// ShowOfferDialog runs before the panels switch; child 8 then appears only for level 7 or
    /// later with at most two machines and no offer dialog open.
    /// </summary>
    void NavigateLevel()
    {
        LanletraPlugin.onRewardedVideoAdClosedEvent -= OnRewardedVideoClosed;
        ShowOfferDialog();
        isMachineSelection = true;
        machineSelection.SetActive(true);
        nextButton.SetActive(true);
        levelSelection.SetActive(false);
        currentLvl = GameManager.Instance.GetCurrentLevel();
        if (currentLvl >= 7)
        {
            if (GameManager.Instance.GetUnlockedMachines() <= 2)
            {
                if (!offerDialog.activeInHierarchy)
                {
                    machineSelection.GetComponent<Transform>().GetChild(8).gameObject.SetActive(true);
                }
            }
        }
    }

    void OnEnable()
    {

    }

    /// <summary>
    /// Runs on each close of a rewarded video while subscribed: sets ShouldShowVideoDialog to 1 if
    /// it was 0, removes its own subscription before rewarding, adds 1 gold and moves on to machine
    /// selection.
    /// </summary>
    void OnRewardedVideoClosed()
    {
        if (PlayerPrefs.GetInt("ShouldShowVideoDialog") == 0)
        {
            PlayerPrefs.SetInt("ShouldShowVideoDialog", 1);
            PlayerPrefs.Save();
        }

        LanletraPlugin.onRewardedVideoAdClosedEvent -= OnRewardedVideoClosed;
        StocksManager.Instance.UpdateGold(1, true);
        NavigateLevel();
    }

    /// <summary>
    /// Removes the handler from the static event so it does not outlive this object.
    /// </summary>
    void OnDisable()
    {
        LanletraPlugin.onRewardedVideoAdClosedEvent -= OnRewardedVideoClosed;
    }

    private void ShowMachineSelection()
    {
    }
    #endregion region

    #region OFFER_DIALOGS

    /// <summary>
    /// With ads on (ShouldShowAds 0), each visit shows the native ad and then alternates between
    /// the offer dialog and an interstitial through ShouldShowOffer; a missing key reads 0, so the
    /// first visit shows the interstitial and the next one the offer. With ads off, the offer is
    /// shown whenever some pack is still unbought.
    /// </summary>
    void ShowOfferDialog()
    {
        if (PlayerPrefs.GetInt("ShouldShowAds") == 0)
        {
            _lanletraPlugin.ShowNativeAd();
            if (PlayerPrefs.GetInt("ShouldShowOffer") == 1)
            {
                PlayerPrefs.SetInt("ShouldShowOffer", 0);
                PlayerPrefs.Save();
                // ToggleAllOfferDialogs loads art for the current OfferToBeShownName before
                // SetPrefForOfferDialogs stores that number for purchase and picks the next offer,
                // so the art shown and the product bought match.
                ToggleAllOfferDialogs();
                SetPrefForOfferDialogs();
                offerDialog.SetActive(true);
                isOfferDialogActive = true;
            }
            else
            {
                PlayerPrefs.SetInt("ShouldShowOffer", 1);
                PlayerPrefs.Save();
                offerDialog.SetActive(false);
                isOfferDialogActive = false;
                _lanletraPlugin.ShowAdMobInterstitial();
            }
        }
        else
        {
            CheckDialogAvailability();
        }
    }

    void CheckDialogAvailability()
    {
        if (PlayerPrefs.GetInt("StarterPackBought") == 1 || PlayerPrefs.GetInt("SpecialDiscountBought") == 1 || PlayerPrefs.GetInt("PremiumOfferBought") == 1)
        {
            ToggleAllOfferDialogs();
            SetPrefForOfferDialogs();
            offerDialog.SetActive(true);
            isOfferDialogActive = true;
        }
    }

    /// <summary>
    /// Loads the text, title and buy-button sprites whose resource names end in the offer number
    /// and sizes each Image to its sprite. A missing resource loads as null, and the Image then
    /// shows its own sprite.
    /// </summary>
    void ToggleAllOfferDialogs()
    {
        int offerToBeShown = PlayerPrefs.GetInt("OfferToBeShownName");
        Sprite CorrectOfferDialogText = (Sprite)Resources.Load("2D/LevelSelection/OfferDialogs/ls_offer_dailogue_text" + offerToBeShown, typeof(Sprite));
        Sprite CorrectOfferDialogTitle = (Sprite)Resources.Load("2D/LevelSelection/OfferDialogs/ls_offer_dailogue_heading" + offerToBeShown, typeof(Sprite));
        offerDialogText.overrideSprite = CorrectOfferDialogText;
        offerDialogTitle.overrideSprite = CorrectOfferDialogTitle;
        offerDialogText.SetNativeSize();
        offerDialogTitle.SetNativeSize();
        Sprite CorrectOfferDialogButton = (Sprite)Resources.Load("2D/LevelSelection/ls_offer__buy" + offerToBeShown, typeof(Sprite));
        offerDialogButton.GetComponent<Image>().overrideSprite = CorrectOfferDialogButton;
        offerDialogButton.GetComponent<Image>().SetNativeSize();
    }

    /// <summary>
    /// Rotates the offer shown next. The branch is chosen by flags and counts, not by
    /// OfferToBeShownName: the starter pack while unbought and shown at most twice, else the
    /// premium offer likewise, else the discount offer once; each branch first copies the current
    /// offer into CallBackFunctionNo. From defaults with nothing bought, calls 1 and 2 store offer
    /// 1 and switch to 3, calls 3 and 4 store 3 and switch to 2, and call 5 stores 2 and resets all
    /// counts, so the cycle repeats.
    /// </summary>
    void SetPrefForOfferDialogs()
    {
        int starterPack = PlayerPrefs.GetInt("StarterPackOfferDialogCount");
        int specialOffer = PlayerPrefs.GetInt("SpecialDiscountOfferDialogCount");
        int premiumOffer = PlayerPrefs.GetInt("PremiumOfferDialogCount");

        if (PlayerPrefs.GetInt("StarterPackBought") == 1 && starterPack <= 2)
        {
            PlayerPrefs.SetInt("StarterPackOfferDialogCount", starterPack + 1);
            setCallBackFunction();
            // The second showing hands over to the premium offer, else the discount offer, and if
            // both are bought resets to the starter pack with all counts back at 1.
            if (starterPack == 2)
            {
                if (PlayerPrefs.GetInt("PremiumOfferBought") == 1)
                {
                    PlayerPrefs.SetInt("OfferToBeShownName", 3);
                }
                else if (PlayerPrefs.GetInt("SpecialDiscountBought") == 1)
                {
                    PlayerPrefs.SetInt("OfferToBeShownName", 2);
                }
                else
                {
                    PlayerPrefs.SetInt("OfferToBeShownName", 1);
                    PlayerPrefs.SetInt("StarterPackOfferDialogCount", 1);
                    PlayerPrefs.SetInt("SpecialDiscountOfferDialogCount", 1);
                    PlayerPrefs.SetInt("PremiumOfferDialogCount", 1);
                }
            }
            PlayerPrefs.Save();
        }
        else if (PlayerPrefs.GetInt("PremiumOfferBought") == 1 && premiumOffer <= 2)
        {
            PlayerPrefs.SetInt("PremiumOfferDialogCount", premiumOffer + 1);
            setCallBackFunction();
            if (premiumOffer == 2)
            {
                if (PlayerPrefs.GetInt("SpecialDiscountBought") == 1)
                {
                    PlayerPrefs.SetInt("OfferToBeShownName", 2);
                    PlayerPrefs.SetInt("SpecialDiscountOfferDialogCount", 1);
                }
                else if (PlayerPrefs.GetInt("StarterPackBought") == 1)
                {
                    PlayerPrefs.SetInt("OfferToBeShownName", 1);
                    PlayerPrefs.SetInt("StarterPackOfferDialogCount", 1);
                    PlayerPrefs.SetInt("SpecialDiscountOfferDialogCount", 1);
                    PlayerPrefs.SetInt("PremiumOfferDialogCount", 1);
                }
                else
                {
                    PlayerPrefs.SetInt("PremiumOfferDialogCount", 1);
                    PlayerPrefs.SetInt("OfferToBeShownName", 3);
                }
            }
            PlayerPrefs.Save();
        }
        else if (PlayerPrefs.GetInt("SpecialDiscountBought") == 1 && specialOffer == 1)
        {
            setCallBackFunction();
            if (PlayerPrefs.GetInt("StarterPackBought") == 1 && PlayerPrefs.GetInt("PremiumOfferBought") == 1)
            {
                PlayerPrefs.SetInt("OfferToBeShownName", 1);
                PlayerPrefs.SetInt("StarterPackOfferDialogCount", 1);
                PlayerPrefs.SetInt("SpecialDiscountOfferDialogCount", 1);
                PlayerPrefs.SetInt("PremiumOfferDialogCount", 1);
            }
            else if (PlayerPrefs.GetInt("PremiumOfferBought") == 1)
            {
                PlayerPrefs.SetInt("OfferToBeShownName", 3);
                PlayerPrefs.SetInt("PremiumOfferDialogCount", 1);
            }
            else if (PlayerPrefs.GetInt("StarterPackBought") == 1)
            {
                PlayerPrefs.SetInt("OfferToBeShownName", 1);
                PlayerPrefs.SetInt("StarterPackOfferDialogCount", 1);
            }
            else
            {
                PlayerPrefs.SetInt("OfferToBeShownName", 2);
                PlayerPrefs.SetInt("SpecialDiscountOfferDialogCount", 1);
            }
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// Stores the offer now on screen as the number BuyOffer purchases.
    /// </summary>
    void setCallBackFunction()
    {
        PlayerPrefs.SetInt("CallBackFunctionNo", PlayerPrefs.GetInt("OfferToBeShownName"));
    }

    /// <summary>
    /// Grants the starter pack: cash and gold, ads off, starter flag 2. The next offer becomes
    /// premium if unbought, else discount if unbought, else OfferToBeShownName stays as it was.
    /// </summary>
    public void InappCallBack()
    {
        StocksManager.Instance.UpdateCash(20000, true);
        StocksManager.Instance.UpdateGold(50, true);
        PlayerPrefs.SetInt("ShouldShowAds", 1);
        PlayerPrefs.SetInt("StarterPackBought", 2);
        if (PlayerPrefs.GetInt("PremiumOfferBought") == 1)
        {
            PlayerPrefs.SetInt("OfferToBeShownName", 3);
        }
        else if (PlayerPrefs.GetInt("SpecialDiscountBought") == 1)
        {
            PlayerPrefs.SetInt("OfferToBeShownName", 2);
        }
        PlayerPrefs.Save();
        HideOffer();
    }

    /// <summary>
    /// Grants the discount offer; unlike the other two callbacks it leaves OfferToBeShownName
    /// unchanged.
    /// </summary>
    public void InappCallBackSpecialOffer()
    {
        StocksManager.Instance.UpdateCash(40000, true);
        StocksManager.Instance.UpdateGold(80, true);
        PlayerPrefs.SetInt("ShouldShowAds", 1);
        PlayerPrefs.SetInt("SpecialDiscountBought", 2);
        PlayerPrefs.Save();
        HideOffer();
    }

    /// <summary>
    /// Grants the premium offer, then points the next offer at the discount offer if unbought, else
    /// the starter pack if unbought.
    /// </summary>
    public void InappCallBackPremiumOffer()
    {
        StocksManager.Instance.UpdateCash(100000, true);
        StocksManager.Instance.UpdateGold(200, true);
        PlayerPrefs.SetInt("ShouldShowAds", 1);
        PlayerPrefs.SetInt("PremiumOfferBought", 2);
        if (PlayerPrefs.GetInt("SpecialDiscountBought") == 1)
        {
            PlayerPrefs.SetInt("OfferToBeShownName", 2);
        }
        else if (PlayerPrefs.GetInt("StarterPackBought") == 1)
        {
            PlayerPrefs.SetInt("OfferToBeShownName", 1);
        }
        PlayerPrefs.Save();
        HideOffer();
    }

    /// <summary>
    /// Closes the offer, which lets Next work again, gives back scrolling and touch, and shows
    /// NewStar for level 7 and up while fewer than three machines are unlocked.
    /// </summary>
    void HideOffer()
    {
        offerDialog.SetActive(false);
        isOfferDialogActive = false;
        CameraMover.Instance.EnableScrolling();
        canTouchLevel = true;

        if (GameManager.Instance.GetCurrentLevel() >= 7 && GameManager.Instance.GetUnlockedMachines() < 3)
        {
            newStar.SetActive(true);
        }

    }

    #endregion region

    #region INFO_DIALOGUE

    /// <summary>
    /// Shows the already-unlocked message and hides machineSelection child 2 until
    /// HideMachineInfoDialogue brings it back.
    /// </summary>
    void CreateMachineInfoDialogueUnLocked(int machineNo)
    {
        machineInfoDialogue.SetActive(true);
        machineSelection.GetComponent<Transform>().GetChild(2).gameObject.SetActive(false);
        machineInfoDialogue.transform.GetChild(0).GetComponent<Text>().text = "You Have Already Unlocked This Machine.";

    }

    /// <summary>
    /// Sets the unlock hint for machines 2 and 3; any other number keeps the text the dialog
    /// already has, and child 2 stays visible.
    /// </summary>
    void CreateMachineInfoDialogueLocked(int machineNo)
    {
        machineInfoDialogue.SetActive(true);
        if (machineNo == 2)
        {
            machineInfoDialogue.transform.GetChild(0).GetComponent<Text>().text = "Please Clear Level 3 To Unlock This Machine.";
        }
        else if (machineNo == 3)
        {
            machineInfoDialogue.transform.GetChild(0).GetComponent<Text>().text = "Please Clear Level 6 To Unlock This Machine.";
        }
    }

    #endregion
}
