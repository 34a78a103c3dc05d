/*
 * Runs the dialogs of a level. Start hides every panel, and afterwards other scripts call the Show
 * methods to raise the objective, pause, save-me, power-up, purchase, completion and failure
 * panels. Most Show methods pair a panel with a GameManager state, and some also set
 * Time.timeScale to 0 to freeze play. The button handlers undo this by setting the scale back to 1
 * and the state to Running, or they load another scene. The daily bonus status picks which variant
 * of the objective, completed and failed panels appears. Completion pays the level bonuses through
 * StocksManager and can unlock the next level.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameDialogs : MonoBehaviour
{
    /// <summary>
    /// Static access point for other scripts. It is only assigned in Start, so it stays null until
    /// this component's Start has run.
    /// </summary>
    public static GameDialogs Instance { get; private set; }
    /// <summary>
    /// Loads the "LevelSelection" scene from Home and the "GamePlay" scene from Retry.
    /// </summary>
    public SceneLoader _sceneLoaderObj;
    /// <summary>
    /// Each dialog panel has a daily-bonus variant, which is chosen when DailyBonusHandler reports
    /// Activated.
    /// </summary>
    public GameObject levelCompleted, levelFailed,levelFailed15, levelPaused, levelObjective,levelObjectiveAfterTutorial,_dailyBonusLevelObjective,_dailyBonusLevelFailed,_dailyBonusLevelCompleted;
    public GameObject dialogBg, saveMeAlert, powerUps, buyAutoCompletes,buyAutoCollect,buyOffer,noCoinsAvailable,posTrial;
    public Button homeButton;
    /// <summary>
    /// Filled by ShowCustomerEarnings, ShowLevelFailed and ShowLevelObjective just before their
    /// panel is shown.
    /// </summary>
    public Text bonusCashText, earnedCashText, totalCashText,bonusGoldTex,earnedGoldText,totalGoldText,cashEarnedCount,targetCashCount,_levelObjectiveTargetScoreText,_levleObjectiveUnlockText,_levelObjectiveTextAfterItemPurchase;
    public Image _levelObjectiveUnlockItem;

    /// <summary>
    /// Set to true when the Start button begins the level.
    /// </summary>
    public bool beforeLevelStart;
    /// <summary>
    /// Copied from the argument of ShowLevelComplete. Home reads it to choose between opening the
    /// store in this scene and loading LevelSelection.
    /// </summary>
    public bool shouldPurchased;
    bool isPaused;
    /// <summary>
    /// This flag and the next record that a power-up buy failed for lack of gold. InappCallBack
    /// then grants 3 auto-completes or 5 auto-collects once, and clears the flag.
    /// </summary>
    bool isAutoCompleteSelected;
    bool isAutoCollectSelected;
    

    public LanletraPlugin _lanletraPlugin;

    void Awake()
    {
        _lanletraPlugin = GameObject.FindGameObjectWithTag("LanletraPlugin").GetComponent<LanletraPlugin>();
        // An interstitial is loaded at scene start so it is ready when the level ends. This needs
        // an object tagged LanletraPlugin in the scene, or it throws.
        _lanletraPlugin.LoadAdmobInterstitialGameOver();
        _lanletraPlugin.HideNativeAd();
    }

    // Use this for initialization
    void Start()
    {
        // If more than one GameDialogs starts, the last one to run Start wins.
        Instance = this;        
        // Every panel starts hidden, and only the Show methods and button handlers turn them on.
        levelCompleted.SetActive(false);
        levelFailed.SetActive(false);
        levelFailed15.SetActive(false);
        levelPaused.SetActive(false);
        levelObjective.SetActive(false);
        levelObjectiveAfterTutorial.SetActive(false);
        _dailyBonusLevelObjective.SetActive(false);
        _dailyBonusLevelCompleted.SetActive(false);
        _dailyBonusLevelFailed.SetActive(false);
        dialogBg.SetActive(false);
        saveMeAlert.SetActive(false);
        powerUps.SetActive(false);
        buyAutoCompletes.SetActive(false);
        buyOffer.SetActive(false);
        noCoinsAvailable.SetActive(false);
        posTrial.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        // ShowLevelPaused ignores the key unless the state is Running, so pressing Escape while
        // another dialog has paused the game does nothing.
        if (Input.GetKeyDown(KeyCode.Escape))
            ShowLevelPaused();
    }


    /// <summary>
    /// Passing false does nothing. The panel is closed only by the POSTrialOK button through
    /// HidePosTrial.
    /// </summary>
    public void ShowPOSTrial(bool status)
    {
        if (status)
        {
            SoundsManager.Instance.PlaySound(SoundsManager.GameSounds.ShowDialog_SFX);
            posTrial.SetActive(true);
        }
    }

    /// <summary>
    /// Shows the completed panel, pays the earnings, may unlock the next level, and always resets
    /// the daily bonus at the end.
    /// </summary>
    public void ShowLevelComplete(bool shouldPurchase)
    {
        SoundsManager.Instance.PlaySound(SoundsManager.GameSounds.LevelCompleted_SFX);
        // The state is set before the unlock check below, and that check requires Completed.
        GameManager.GameStateEnum = GameManager.GameState.Completed;

        // PlayerPrefs.GetInt returns 0 for a missing key, so ads show until InappCallBack stores
        // 1.
        if (PlayerPrefs.GetInt("ShouldShowAds") == 0)
        {
            _lanletraPlugin.ShowAdMobInterstitial();
        }

        shouldPurchased = shouldPurchase;
        dialogBg.SetActive(true);

        // A daily bonus completion only shows its panel. It pays no earnings here and unlocks no
        // level.
        if (DailyBonusHandler.Instance.GetDailyBonusStatus() == (int)DailyBonusHandler.DailyBonusState.Activated)//if daily bonus
        {
            _dailyBonusLevelCompleted.SetActive(true);
        }
        else //normal flow
        {
            levelCompleted.SetActive(true);
            ShowCustomerEarnings();

            // Captured before UpdateLevels runs, so the rate-us and tutorial checks below use the
            // level just played.
            var currentLevel = GameManager.Instance.GetCurrentLevel();

            // A level is unlocked only if no customer failed and the level succeeded, up to the
            // cap. For example, finishing level 29 unlocks 30, but finishing level 30 unlocks
            // nothing.
            if (!GameManager.Instance.isCustomerFailed && GameManager.Instance.isLevelSucceed &&
                DailyBonusHandler.Instance.GetDailyBonusStatus() == (int)DailyBonusHandler.DailyBonusState.DeActivate &&
                GameManager.GameStateEnum == GameManager.GameState.Completed &&
                GameManager.Instance.GetCurrentLevel() < 30)
            {
                GameManager.Instance.UpdateLevels(GameManager.Instance.GetCurrentLevel() + 1);
            }

            if (DailyBonusHandler.Instance.GetDailyBonusStatus() == (int)DailyBonusHandler.DailyBonusState.DeActivate)
            {
                // Raises the rate-us flag after a normal completion of level 1 or level 7.
                if (currentLevel == 1 || currentLevel == 7)
                {
                    GameConstants.shouldShowrateUsDialog = true;
                }
            }

            // Marks the POS tutorial as done, only the first time level 7 is completed normally.
            if (DailyBonusHandler.Instance.GetDailyBonusStatus() == (int) DailyBonusHandler.DailyBonusState.DeActivate &&
                currentLevel == 7 &&
                PlayerPrefs.GetInt("POSTutorial") == 0)
            {
                PlayerPrefs.SetInt("POSTutorial",1);
                PlayerPrefs.Save();
            }
        }

        // Resets the result flags so the next level starts clean.
        GameManager.Instance.isCustomerFailed = false;
        GameManager.Instance.isLevelSucceed = true;

        if (shouldPurchased)
        {
            // Resources.Load returns null if the sprite is missing at this path. The Home button
            // then keeps its normal look.
            var spriteVar = (Sprite)Resources.Load("2D/GamePlay/bg_buttons/gp_btn_ok", typeof(Sprite));
            homeButton.GetComponent<Image>().overrideSprite = spriteVar;
        }

        ParticlesHandler.Instance.PlayLevelCompletionParticle();
        // Done last, so the checks above still saw the status that was in effect while the level
        // was played.
        DailyBonusHandler.Instance.SetDailyBonusStatus((int) DailyBonusHandler.DailyBonusState.DeActivate);
    }

    /// <summary>
    /// Chooses one of three failure panels: the daily bonus panel, the plain level 1 panel, or a
    /// panel showing the target next to the cash earned.
    /// </summary>
    public void ShowLevelFailed()
    {
        SoundsManager.Instance.PlaySound(SoundsManager.GameSounds.LevelFailed_SFX);
        GameManager.GameStateEnum = GameManager.GameState.Failed;

        if (PlayerPrefs.GetInt("ShouldShowAds") == 0)
        {
            _lanletraPlugin.ShowAdMobInterstitial();
        }

        dialogBg.SetActive(true);

        if (DailyBonusHandler.Instance.GetDailyBonusStatus() == (int)DailyBonusHandler.DailyBonusState.Activated) //if daily bonus
        {
            // Unlike completion, the daily bonus is reset here before its panel is shown.
            DailyBonusHandler.Instance.SetDailyBonusStatus((int)DailyBonusHandler.DailyBonusState.DeActivate);
            _dailyBonusLevelFailed.SetActive(true);
        }
        else if (GameManager.Instance.GetCurrentLevel() == 1 &&
                DailyBonusHandler.Instance.GetDailyBonusStatus() == (int)DailyBonusHandler.DailyBonusState.DeActivate) //if first level fails , then show normal try again dialog
        {
            levelFailed.SetActive(true);
        }
        else //show level failed targets and cash
        {
            // For example, a target of 500 with 320 earned shows both numbers, so the player sees
            // the shortfall.
            levelFailed15.SetActive(true);
            targetCashCount.text = GameManager.Instance.levelObj.targetScore.ToString();
            cashEarnedCount.text = GameManager.Instance.totalCashPerLevel.ToString();
        }
    }

    //Pause the level while it is running
    public void ShowLevelPaused()
    {
        // Pausing works only from Running, so a second pause, or a pause during another dialog,
        // changes nothing.
        if (GameManager.GameStateEnum == GameManager.GameState.Running)
        {
            GameManager.GameStateEnum = GameManager.GameState.Paused;
            isPaused = true;
            dialogBg.SetActive(true);
            // With timeScale at 0, time-scaled movement and animation stop, but Update still runs,
            // so Escape is still read.
            Time.timeScale = 0;
            levelPaused.SetActive(true);
        }       
    }

    //Resuming level by clicking the resume button
    public void ShowLevelResumed()
    {
        // Resumes whatever the previous state was: it sets Running and a timeScale of 1.
        GameManager.GameStateEnum = GameManager.GameState.Running;
        dialogBg.SetActive(false);
        Time.timeScale = 1;
        levelPaused.SetActive(false);
    }

    //Show level objective dialog
    public void ShowLevelObjective(string objective)
    {
        SoundsManager.Instance.PlaySound(SoundsManager.GameSounds.DialogSwoop_SFX);
        // Writes the objective into child index 1 of levelObjective, so reordering that panel's
        // children breaks this line. The other two objective panels don't receive the string.
        levelObjective.transform.GetChild(1).gameObject.GetComponent<Text>().text = objective;

        if (DailyBonusHandler.Instance.GetDailyBonusStatus() == (int)DailyBonusHandler.DailyBonusState.Activated) //if daily bonus
        {
            _dailyBonusLevelObjective.SetActive(true);
        }
        else if (GameManager.Instance.GetCurrentLevel() == 1) //on first level show the plain level objective dialog
        {
            levelObjective.SetActive(true);
        }
        else//other levels 
        {
            // From level 2 on, the panel shows the target score and either the item this level
            // unlocks or a purchased message.
            _levelObjectiveTargetScoreText.text = GameManager.Instance.levelObj.targetScore.ToString();

            // A false result means the store item linked to this level is not bought yet, so its
            // picture is shown as the reward.
            var status = ItemStoreHandlerForLevelSelection.Instance.ItemsPurchasedChecker();

            if (!status) //if items are not purchasedyet
            {
                var gameStoreItem = StoreManager.Instance.GetStoreItem(GameManager.Instance.GetCurrentLevel());

                // The sprite path is built from the item name. An item with no matching sprite
                // gives null and shows no override.
                var itemImage = (Sprite)Resources.Load("2D/GamePlay/gp_store/gp_items_store/gp_store_dialogue/gp_store_dialogue_items/" + gameStoreItem.itemName, typeof(Sprite));
                _levelObjectiveUnlockItem.overrideSprite = itemImage;

                // Levels 6 and 3 get their own image sizes, and every other level uses 135 by 179.
                if (GameManager.Instance.GetCurrentLevel() == 6)
                {
                    _levelObjectiveUnlockItem.GetComponent<RectTransform>().sizeDelta = new Vector2(167.96f, 154f);
                }
                else if (GameManager.Instance.GetCurrentLevel() == 3)
                {
                    _levelObjectiveUnlockItem.GetComponent<RectTransform>().sizeDelta = new Vector2(143f, 199.88f);
                }
                else
                {
                    _levelObjectiveUnlockItem.GetComponent<RectTransform>().sizeDelta = new Vector2(135f, 179f);
                }
            }
            else//else show text Level objective is completed
            {
                // Once the item is purchased, the image and unlock text are hidden and the other
                // text is shown instead.
                _levelObjectiveUnlockItem.gameObject.SetActive(false);
                _levleObjectiveUnlockText.gameObject.SetActive(false);
                _levelObjectiveTextAfterItemPurchase.gameObject.SetActive(true);
            }

            levelObjectiveAfterTutorial.SetActive(true);
        }



    }

    //Show save me dialog
    public void ShowSaveMeAlert()
    {
        SoundsManager.Instance.PlaySound(SoundsManager.GameSounds.ShowDialog_SFX);
        saveMeAlert.SetActive(true);
        // Only the state changes here. Unlike the power-up and buy dialogs, timeScale stays at 1.
        GameManager.GameStateEnum = GameManager.GameState.Paused;
    }

    //Show power up dialog
    public void ShowPowerUpAlert()
    {
        SoundsManager.Instance.PlaySound(SoundsManager.GameSounds.ShowDialog_SFX);
        // Play freezes until the PowerUpBtn button sets timeScale back to 1.
        Time.timeScale = 0;
        GameManager.GameStateEnum = GameManager.GameState.Paused;
        powerUps.SetActive(true);
    }

    /// <summary>
    /// Raises no panel. It only sets the state to Running and animates the auto-collect button on
    /// the header.
    /// </summary>
    public void ShowAutoCollectAlert()
    {
        GameManager.GameStateEnum = GameManager.GameState.Running;
        GamePlayHeader.Instance.AnimateAutoCollectButton(true);
    }

    //Show autocomplete buy dialog
    public void ShowAutocompleteBuyAlert()
    {        
        SoundsManager.Instance.PlaySound(SoundsManager.GameSounds.ShowDialog_SFX);
        Time.timeScale = 0;
        GameManager.GameStateEnum = GameManager.GameState.Paused;
        buyAutoCompletes.SetActive(true);
    }

    void HidePosTrial()
    {
        posTrial.SetActive(false);
        // Called only from the POSTrialOK button. The scene is set up after the trial panel
        // closes.
        GamePlay.Instance.SetupScene();
    }

    //Show autocollect buy dialog
    public void ShowAutocollectBuyAlert()
    {        
        // Freezes play like the auto-complete dialog, but plays no sound. CancelACollect or a
        // successful BuyACollect restores time.
        Time.timeScale = 0;
        GameManager.GameStateEnum = GameManager.GameState.Paused;
        buyAutoCollect.SetActive(true);
    }

    public void ShowNoCoinsAlert()
    {
        SoundsManager.Instance.PlaySound(SoundsManager.GameSounds.ShowDialog_SFX);
        // Leaves timeScale and the state alone, so the pause of the dialog underneath stays in
        // effect.
        noCoinsAvailable.SetActive(true);
    }

    //Show buy offer dialog
    public void ShowBuyOfferAlert()
    {        
        // Freezes play until HideOffer or InappCallBack sets timeScale back to 1.
        Time.timeScale = 0;
        GameManager.GameStateEnum = GameManager.GameState.Paused;
        buyOffer.SetActive(true);
    }

    //All buttons click events handled here
    public void DialgueButtonsHandler(Button button)
    {
        // Cases match the GameObject name of the clicked button, so renaming a button in the scene
        // silently disconnects it, and unknown names do nothing.
        switch (button.name)
        {
            case "Start":
                SoundsManager.Instance.PlaySound(SoundsManager.GameSounds.Click_SFX);
                // All three objective panels are hidden, because any one of them may be showing.
                levelObjective.SetActive(false);
                levelObjectiveAfterTutorial.SetActive(false);
                _dailyBonusLevelObjective.SetActive(false);
                Time.timeScale = 1;
                // The customer is loaded before the header updates, so the header shows the new
                // customer.
                GameManager.Instance.LoadCustomer();
                beforeLevelStart = true;
                GamePlayHeader.Instance.UpdateCustomerOnHeader();
                break;

            case "Home":                
                ParticlesHandler.Instance.StopLevelCompletionParticle();
                // Clearing the daily bonus here means leaving a daily bonus level never carries
                // its status into the next play.
                DailyBonusHandler.Instance.SetDailyBonusStatus((int)DailyBonusHandler.DailyBonusState.DeActivate);
                
                // With a purchase pending, the game stays in this scene and opens the store on the
                // current level's item. timeScale is not changed in this branch.
                if (shouldPurchased)
                {               
                    SoundsManager.Instance.PlaySound(SoundsManager.GameSounds.HOME_SFX);

                    //load home scene with store open
                    GamePlay.Instance.ActivateStore(true);

                    var gameStoreItem = StoreManager.Instance.GetStoreItem(GameManager.Instance.GetCurrentLevel());
                    StoreDialog.Instance.SetupStoreDialogue(gameStoreItem.levelId, gameStoreItem.itemName, gameStoreItem.itemPrice.cashRequired, gameStoreItem.itemPrice.coinsRequired);
                    GameStore.Instance.ActivateItemsStore(true, gameStoreItem.itemName);
                }
                else
                {
                    SoundsManager.Instance.PlaySound(SoundsManager.GameSounds.HOME_SFX);
                    
                    //load home scene
                    Time.timeScale = 1;
                    _sceneLoaderObj.LoadLevel("LevelSelection");
                }       
                break;

            case "Pause":                
                SoundsManager.Instance.PlaySound(SoundsManager.GameSounds.ShowDialog_SFX);
                // ShowLevelPaused also sets isPaused, and it pauses only when the state is
                // Running.
                isPaused = true;
                ShowLevelPaused();
                break; 

            case "POSTrialOK":                
                SoundsManager.Instance.PlaySound(SoundsManager.GameSounds.ShowDialog_SFX);
                HidePosTrial();
                break;

            case "Resume":                
                SoundsManager.Instance.PlaySound(SoundsManager.GameSounds.SoundBtn_SFX);
                ShowLevelResumed();
                break;

            case "Retry":                
                SoundsManager.Instance.PlaySound(SoundsManager.GameSounds.Yes_SFX);
                // Loads a fresh interstitial before the reload and resets TutorialPreReq to 0,
                // then reloads the GamePlay scene.
                _lanletraPlugin.LoadAdmobInterstitialGameOver();
                GameManager.Instance.isCustomerFailed = false;
                PlayerPrefs.SetInt("TutorialPreReq", 0);
                PlayerPrefs.Save();
                _sceneLoaderObj.LoadLevel("GamePlay");   
                break;

            case "SaveMeNo":              
                SoundsManager.Instance.PlaySound(SoundsManager.GameSounds.Cross_Btn_SFX);
                saveMeAlert.SetActive(false);
                GameManager.GameStateEnum = GameManager.GameState.Failed;
                // Declining sets the state to Failed; time runs on, so the customer controller can
                // fail the level a second later.
                CustomerController.Instance.SaveMeAlertCallback(false);
                break;

            case "SaveMeYes":
                // A save costs 10 gold. The second argument of UpdateGold is false when spending
                // here and true when rewarding elsewhere in this file.
                if (StocksManager.Instance.CheckGoldAvailability(10))
                {
                    SoundsManager.Instance.PlaySound(SoundsManager.GameSounds.Click_SFX);
                    StocksManager.Instance.UpdateGold(10, false);
                    GamePlayHeader.Instance.UpdateCashOnHeader();
                    saveMeAlert.SetActive(false);
                    GameManager.GameStateEnum = GameManager.GameState.Running;
                    Time.timeScale = 1;
                    CustomerController.Instance.SaveMeAlertCallback(true);
                }
                else
                {
                    // With too little gold, the save-me panel stays open beneath the no-coins
                    // alert, and the state stays Paused.
                    ShowNoCoinsAlert();
                }
                break;

            case "PowerUpBtn":
                SoundsManager.Instance.PlaySound(SoundsManager.GameSounds.Click_SFX);
                Time.timeScale = 1;
                GameManager.GameStateEnum = GameManager.GameState.Running;
                powerUps.SetActive(false);
                GamePlayHeader.Instance.AnimateAutoCompleteButton(true);
                break;

            case "BuyAC":
                
                SoundsManager.Instance.PlaySound(SoundsManager.GameSounds.Click_SFX);
                // Costs the PowerUp amount of gold and grants 3 auto-completes. Play resumes only
                // on success.
                if (StocksManager.Instance.CheckGoldAvailability((int)GameManager.PowerUpCoins.PowerUp))
                {
                    StocksManager.Instance.UpdateGold((int)GameManager.PowerUpCoins.PowerUp, false);
                    StocksManager.Instance.UpdateAutoCompleteCount(3);
                    GamePlayHeader.Instance.UpdateCashOnHeader();
                    GamePlayHeader.Instance.shouldAllowAutoComplete = true;
                    Time.timeScale = 1;
                    GameManager.GameStateEnum = GameManager.GameState.Running;
                    buyAutoCompletes.SetActive(false);
                }
                else
                {
                    // Remembers the wanted power-up so InappCallBack can grant it after a
                    // purchase.
                    isAutoCompleteSelected = true;
                    ShowNoCoinsAlert();
                }                
                break;

            case "CancelAC":
                SoundsManager.Instance.PlaySound(SoundsManager.GameSounds.Cross_Btn_SFX);
                Time.timeScale = 1;
                GameManager.GameStateEnum = GameManager.GameState.Running;
                buyAutoCompletes.SetActive(false);
                break;

            case "BuyACollect":
                SoundsManager.Instance.PlaySound(SoundsManager.GameSounds.Click_SFX);
                if (StocksManager.Instance.CheckGoldAvailability((int)GameManager.PowerUpCoins.PowerUp))
                {
                    StocksManager.Instance.UpdateGold((int)GameManager.PowerUpCoins.PowerUp, false);
                    // Grants 5 auto-collects. The header allows auto-collect only if a drawer is
                    // placed, and that drawer flag is then consumed.
                    StocksManager.Instance.UpdateAutoCollectCount(5);
                    GamePlayHeader.Instance.UpdateCashOnHeader();
                    Time.timeScale = 1;
                    GameManager.GameStateEnum = GameManager.GameState.Running;
                    buyAutoCollect.SetActive(false);
                    if (DrawerHandler.Instance.drawerIsPlaced)
                    {
                        GamePlayHeader.Instance.shouldAllowAutoCollect = true;
                        DrawerHandler.Instance.drawerIsPlaced = false;
                    }
                }
                else
                {
                    // Remembers the wanted auto-collect so InappCallBack can grant 5 after a
                    // purchase.
                    isAutoCollectSelected = true;
                    ShowNoCoinsAlert();
                }               
                break;
            case "CancelACollect":

                
                SoundsManager.Instance.PlaySound(SoundsManager.GameSounds.Cross_Btn_SFX);
                Time.timeScale = 1;
                GameManager.GameStateEnum = GameManager.GameState.Running;
                buyAutoCollect.SetActive(false);
                break;

            case "BuyOffer":
                // Starts the starter pack purchase. Nothing else changes here, so the offer panel
                // stays open and time stays frozen.
                var inAppStore = new InAppStore();
                inAppStore.purchaseInApp("cash_register_starterpack", "GameDialogs");


                break;

            case "HideOffer":                
                
                SoundsManager.Instance.PlaySound(SoundsManager.GameSounds.Cross_Btn_SFX);
                Time.timeScale = 1;
                GameManager.GameStateEnum = GameManager.GameState.Running;
                buyOffer.SetActive(false);
                break;

            case "BuyMoreCoins":
                //open coins buy dialog
                SoundsManager.Instance.PlaySound(SoundsManager.GameSounds.Click_SFX);
                // Swaps the no-coins alert for the offer dialog, which also sets timeScale to 0
                // and the state to Paused.
                noCoinsAvailable.SetActive(false);
                ShowBuyOfferAlert();
                break;
        }
    }

    //Each level completion shows some cash earnings to user
    void ShowCustomerEarnings()
    {
        // When paysBonus is false, the bonus shows as 0 and 0 is added to both balances.
        var paysBonus = true;
        // Holds the bonus texts. They stay empty when no bonus is paid, and "0" is shown instead.
        string cashStr = string.Empty;
        string goldStr = string.Empty;
        SoundsManager.Instance.PlaySound(SoundsManager.GameSounds.AddCoins_SFX);
        //Here level 1 needs special handling , only in first scenario level 1 shows cash or gold. It's designed this way
        if (GameManager.Instance.GetCurrentLevel() == 1 &&
            DailyBonusHandler.Instance.GetDailyBonusStatus() == (int)DailyBonusHandler.DailyBonusState.DeActivate)
        {
            // Level 1 pays its bonus only while the tutorial status is 0, and then sets it to 1.
            // For example, replaying level 1 later shows bonus 0 and adds nothing.
            if (GameManager.Instance.GetTurorialStatus() == 0)
            {
                cashStr = GameManager.Instance.levelObj.cashBonus.ToString();
                goldStr = GameManager.Instance.levelObj.goldBonus.ToString();
                GameManager.Instance.SetTurorialStatus(1);

            }
            else
            {
                paysBonus = false;
            }
        }
        else
        {
            cashStr = GameManager.Instance.levelObj.cashBonus.ToString();
            goldStr = GameManager.Instance.levelObj.goldBonus.ToString();

        }
        bonusCashText.text = paysBonus ? cashStr : "0";
        earnedCashText.text = GameManager.Instance.totalCashPerLevel.ToString();
        // The total is computed before UpdateCash adds the bonus, so it shows the new balance. For
        // example, 1000 cash plus a 200 bonus shows 1200, and then 200 is added.
        totalCashText.text = paysBonus ? (GameManager.Instance.levelObj.cashBonus + StocksManager.Instance.GetCash()).ToString() : StocksManager.Instance.GetCash().ToString();
        StocksManager.Instance.UpdateCash(paysBonus ? GameManager.Instance.levelObj.cashBonus : 0,true);

        bonusGoldTex.text = paysBonus ? goldStr : "0";
        // Gold follows the same steps as cash: bonus text, earned this level, then a total
        // computed before the bonus is added.
        earnedGoldText.text = GameManager.Instance.totalGoldPerLevel.ToString();
        totalGoldText.text = paysBonus ? (GameManager.Instance.levelObj.goldBonus + StocksManager.Instance.GetGold()).ToString() : StocksManager.Instance.GetGold().ToString();

        StocksManager.Instance.UpdateGold(paysBonus ? GameManager.Instance.levelObj.goldBonus : 0,true);

        GamePlayHeader.Instance.UpdateCashOnHeader();
    }

    /// <summary>
    /// Grants 20000 cash and 50 gold, stores 1 under ShouldShowAds so later level ends skip the
    /// interstitial, then resumes play and closes the no-coins alert.
    /// </summary>
    public void InappCallBack()
    {
        StocksManager.Instance.UpdateCash(20000, true);
        StocksManager.Instance.UpdateGold(50, true);
        GamePlayHeader.Instance.UpdateCashOnHeader();        
        PlayerPrefs.SetInt("ShouldShowAds", 1);
        PlayerPrefs.Save();
        Time.timeScale = 1;
        GameManager.GameStateEnum = GameManager.GameState.Running;
        noCoinsAvailable.SetActive(false);
        
        // Grants a power-up whose gold purchase failed just before. Clearing the flag first means
        // it is granted only once.
        if (isAutoCompleteSelected)
        {
            isAutoCompleteSelected = false;
            StocksManager.Instance.UpdateAutoCompleteCount(3);
        }

        if (isAutoCollectSelected)
        {
            isAutoCollectSelected = false;
            StocksManager.Instance.UpdateAutoCollectCount(5);
        }       

    }



}
