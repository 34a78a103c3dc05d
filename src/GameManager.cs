/*
 * Keeps the player's progress in PlayerPrefs (unlocked level and machine counts, current level and
 * machine, tutorial and purchased-item flags) and runs one level as a queue of customers.
 * LoadLevel picks the level data and must run before LoadCustomer, because it caches the customer
 * array and the scene's Customer object. Each LoadCustomer call then serves the next customer
 * until the array is used up, and then it judges the level. A passed level goes to
 * ItemsPurchasedChecker, which maps the current level to a store item and either opens the store
 * or shows the level-complete dialog. GamePlay also calls the checker when a level starts, and
 * LevelSelection's onItemSToreFromMachineSelection flag picks which path it takes.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{
    public enum GameState
    {
        Running = 1,
        Paused,
        Begin,
        Completed,
        Failed,
        None

    }

    /// <summary>
    /// Values 1 and 3 match the machine ids passed to SetupCurrentMachine and the posID that
    /// GamePlay.SetupScene uses to build its machine sprite path.
    /// </summary>
    public enum SelectedMachine
    {
        Manual = 1,
        POS = 3
    }

    public enum PowerUpCoins
    {
        PowerUp = 10,
        None
    }

    /// <summary>
    /// These are static, so every instance shares them and they last across scene loads; this class
    /// never changes GameStateEnum or PowerUpCoinsEnum after setting their starting values.
    /// </summary>
    public static GameState GameStateEnum = GameState.None;
    public static SelectedMachine selectedMachineEnum = SelectedMachine.Manual;
    public static PowerUpCoins PowerUpCoinsEnum = PowerUpCoins.None;


    public Level[] levels;              // All Game levels
    /// <summary>
    /// LoadLevel only ever uses the first entry, and only when the daily bonus is Activated.
    /// </summary>
    public Level[] dailyBonus;          //Game dailyBonus 
    [HideInInspector]
    public Level levelObj;              // Current game level
    [HideInInspector]
    public Customer[] customers;        // All game customers
    /// <summary>
    /// Filled from levelObj.totalCustomers in LoadLevel; LoadCustomer walks through it in order.
    /// </summary>
    [HideInInspector]
    public Customer customerObj;        // Current game customer
    private Item[] items;                 // All game elements(items)   
    private Item itemObj;                 // Current game element(item)
    private GameObject customer;        // Current customer which is loaded on the scene  
    /// <summary>
    /// Reset to 0 for each customer in LoadCustomer.
    /// </summary>
    public double allItemsPrice = 0;    // Total price of all items
    /// <summary>
    /// Start hands these starting values to UpdateMachines and UpdateLevels, which only raise the
    /// stored counts and never lower them.
    /// </summary>
    public int unlockedLevels = 1;
    public int unlockedMachines = 1;
    /// <summary>
    /// Holds the store item name chosen by the last ItemsPurchasedChecker run;
    /// UpdateItemPurchasedStatus reuses it as a PlayerPrefs key, so the checker must run first.
    /// </summary>
    [HideInInspector]
    private string itemToBeUnlocked = string.Empty;
    public int currentSpotId = 1;
    public int selectedSpotId = 1;



    [HideInInspector]
    public bool isLevelSucceed = false; // Is current level succeeded ?
    [HideInInspector]
    public bool isCustomerFailed = false;// Is customer failed ?

    [HideInInspector]
    public bool isTutorialPlayed = false;// Is tutorial played ?
    [HideInInspector]
    public bool isLevelSixCompleted = false;// Is Level 6 or 2nd tut played ?
    /// <summary>
    /// Index of the next customer to serve, not of the one on screen: LoadCustomer reads
    /// customers[id] and then increments it. A value of 0 marks the start of a level.
    /// </summary>
    [HideInInspector]
    public int currenrCustomerId = 0;   // Customer Id for current customer
    [HideInInspector]
    public int totalCashPerLevel = 0;   // Total cash collected per level    
    [HideInInspector]
    public int totalGoldPerLevel = 0;   // Total coins collected per level


    public static GameManager Instance { get; private set; }

    /// <summary>
    /// A missing tutorial key reads as -1 and is stored as 0. With the default starting values,
    /// UpdateMachines writes on a first run because the absent LockedMachines key reads as 0.
    /// UpdateLevels does not write, because GetUnlockedLevels itself seeds LockedLevels to 1 and 1
    /// is not greater than 1.
    /// </summary>
    void Start()
    {
        Instance = this;
        var _turorialStatus = GetTurorialStatus();
        if (_turorialStatus < 0)
        {
            PlayerPrefs.SetInt("IsTutorialPlayed", 0);
            PlayerPrefs.Save();
        }
        UpdateMachines(unlockedMachines);
        UpdateLevels(unlockedLevels);

    }

    private void SetupMachines(int unlockedMachineCount)
    {
        PlayerPrefs.SetInt("LockedMachines", unlockedMachineCount);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Any id other than 1 selects POS, not only 3. The raw id is what gets stored under
    /// CurrentMachine, so GetCurrentMachine returns it unchanged.
    /// </summary>
    public void SetupCurrentMachine(int machineId)
    {
        if (machineId == 1)
        {
            GameManager.selectedMachineEnum = SelectedMachine.Manual;
        }
        else
        {
            GameManager.selectedMachineEnum = SelectedMachine.POS;
        }
        PlayerPrefs.SetInt("CurrentMachine", machineId);
        PlayerPrefs.Save();
    }
    /// <summary>
    /// Only raises the stored unlocked-machine count; an updateId equal to or below the stored
    /// value is ignored.
    /// </summary>
    public void UpdateMachines(int updateId)
    {

        if (updateId > GetUnlockedMachines())
        {
            SetupMachines(updateId);
        }
    }
    /// <summary>
    /// GetInt returns 0 when LockedMachines has never been written, unlike GetUnlockedLevels, which
    /// seeds its key to 1.
    /// </summary>
    public int GetUnlockedMachines()
    {

        int _unLockedMachines = PlayerPrefs.GetInt("LockedMachines");
        return _unLockedMachines;
    }
    /// <summary>
    /// Returns 0 until SetupCurrentMachine has run at least once.
    /// </summary>
    public int GetCurrentMachine()
    {

        return PlayerPrefs.GetInt("CurrentMachine");

    }


    // Setup game levels with first level unlocked   
    private void SetupLevels(int unlockedLvlCount)
    {
        PlayerPrefs.SetInt("LockedLevels", unlockedLvlCount);
        PlayerPrefs.Save();
    }

    // Set current level progress
    public void SetupCurrentLevel(int levelId)
    {
        PlayerPrefs.SetInt("CurrentLevel", levelId);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Follows the same raise-only rule as UpdateMachines: with 3 stored, UpdateLevels(2) does
    /// nothing and UpdateLevels(4) stores 4.
    /// </summary>
    public void UpdateLevels(int updateId)
    {
        
        if (updateId > GetUnlockedLevels())
        {
            SetupLevels(updateId);
        }
    }

    // Get unlocked game levels 
    public int GetUnlockedLevels()
    {
        // Seeding writes 1 to disk on the first read, so later UpdateLevels comparisons start from
        // 1 rather than 0.
        if (!PlayerPrefs.HasKey("LockedLevels"))
        {
            PlayerPrefs.SetInt("LockedLevels", 1);
            PlayerPrefs.Save();
        }
        int _unlockedLvlCount = PlayerPrefs.GetInt("LockedLevels");

        return _unlockedLvlCount;
    }

    // Load game level etc 
    public void LoadLevel()
    {

        // A daily bonus replaces the normal level entirely. Otherwise the 1-based stored level
        // selects levels[level - 1], so level 1, the default, reads index 0.
        if (DailyBonusHandler.Instance.GetDailyBonusStatus() == (int)DailyBonusHandler.DailyBonusState.Activated)
        {
            levelObj = dailyBonus[0];
        }
        else
        {

            levelObj = levels[GetCurrentLevel() - 1];
        }
        // The counters are reset and the Customer object is hidden here; LoadCustomer shows it
        // again for the first customer. The found object is cached in customer for ShowCustomer
        // and HideCustomer.
        customers = levelObj.totalCustomers;
        totalCashPerLevel = 0;
        totalGoldPerLevel = 0;
        currenrCustomerId = 0;
        isLevelSucceed = false;
        customer = GameObject.Find("Customer");
        customer.SetActive(false);
        GameDialogs.Instance.ShowLevelObjective(levelObj.levelObjective);
    }

    // Get current game level    
    public int GetCurrentLevel()
    {
        return PlayerPrefs.GetInt("CurrentLevel", 1);
    }

    // Load current customer
    public void LoadCustomer()
    {
        // An index of 0 means a new level, so the totals, the level's earned cash and the racks
        // are reset only once per level.
        if (currenrCustomerId == 0)
        {
            totalCashPerLevel = 0;
            totalGoldPerLevel = 0;
            levelObj.totalCashEarned = 0;
            RacksHandler.Instance.SetupRacks();
        }
        // Per-customer payment state is cleared on every call, including the last call that ends
        // the level.
        CashManager.Instance.totalForDenomination = 0;
        /// reset is paid by card flag
        if (CashManager.Instance.isPaidByCard)
        {
            CashManager.Instance.isPaidByCard = false;
        }
        // With three customers, calls one to three serve customers[0] to customers[2], and the
        // fourth call goes to the end-of-level branch.
        if (currenrCustomerId < customers.Length)
        {
            // Cash denominations are repositioned only from the second customer on.
            if (currenrCustomerId >= 1)
            {
                CustomerCashHandler.Instance.ResetCashDenomPosition();
            }
            customer.SetActive(true);
            // The trolley is reset to its empty sprite, given a trigger BoxCollider2D if it has
            // none, and then deactivated.
            Sprite sprite = (Sprite)Resources.Load("2D/GamePlay/gp_items/gp_trolley_empty", typeof(Sprite));
            ItemController.Instance.trolly.GetComponent<Image>().overrideSprite = sprite;
            if (ItemController.Instance.trolly.GetComponent<BoxCollider2D>() == null)
            {
                ItemController.Instance.trolly.AddComponent<BoxCollider2D>();
                ItemController.Instance.trolly.GetComponent<BoxCollider2D>().isTrigger = true;
            }
            ItemController.Instance.trolly.SetActive(false);
            customerObj = customers[currenrCustomerId];
            currenrCustomerId++;
            allItemsPrice = 0;
            ShowCustomer();

        }
        else
        {
            // Resetting the index first means a later LoadCustomer call starts a new pass from the
            // first customer.
            ResetTempData();
            // Level 1 passes whenever no customer failed. From level 2 on, the level's cash total
            // must also reach targetScore; for example, 480 earned against a target of 500 shows
            // the failed dialog.
            if (!isCustomerFailed)
            {
                if (Instance.GetCurrentLevel() > 1)
                {
                    if (Instance.totalCashPerLevel >= Instance.levelObj.targetScore)
                    {
                        ItemsPurchasedChecker();
                    }
                    else
                    {
                        GameDialogs.Instance.ShowLevelFailed();
                    }
                }
                else
                {
                    ItemsPurchasedChecker();
                }
            }
            else
            {
                GameDialogs.Instance.ShowLevelFailed();
            }
        }
    }

    //Show the customer to play level with
    private void ShowCustomer()
    {
        if (customerObj != null)
        {

            // The idle sprite is looked up in Resources by the customer's name plus -normal; a
            // null customerObj skips the load entirely.
            Sprite frame01 = (Sprite)Resources.Load("2D/GamePlay/gp_characters/" + customerObj.customerName + "-normal", typeof(Sprite));
            customer.GetComponent<CustomerController>().LoadCustomer(customerObj, frame01, customerObj.customerName, customerObj.attachedItems);
        }
    }

    public void HideCustomer()
    {
        customer.GetComponent<CustomerController>().HideCustomer();
    }

    // Get Customer
    public Customer GetCustomer()
    {
        return customerObj;
    }

    // Reset Level
    public void ResetLevel()
    {
        isLevelSucceed = false;
    }

    public bool NextLevelAvailable()
    {
        // A daily bonus challenge never has a next level.
        bool _nextLevelAble = false;
        if (DailyBonusHandler.Instance.GetDailyBonusStatus() == (int)DailyBonusHandler.DailyBonusState.DeActivate)
        {
            // Returns true while the current level number is at most levels.Length: with 30
            // levels, level 30 gives index 29 and returns true, while level 31 would return false.
            int _levelIndex = GetCurrentLevel() - 1;
            if (_levelIndex < levels.Length)
            {
                _nextLevelAble = true;
            }
            else
            {
                _nextLevelAble = false;
            }

            return _nextLevelAble;
        }
        else
        {
            return false;
        }
    }
    private void ResetTempData()
    {
        currenrCustomerId = 0;
    }

    // Setup Landing Page Animation
    private void SetUpGamePlay()
    {
    }

    /// <summary>
    /// Runs in two modes, chosen by LevelSelection's onItemSToreFromMachineSelection. The flag is
    /// true when GamePlay.Start enters a level above 2, and false after a level ends, because
    /// GamePlay.SetupScene clears it before play. The switch decides whether the level has a store
    /// item at all, the if-chain below picks that item's index, and PlayerPrefs decides whether it
    /// is still unbought.
    /// </summary>
    public void ItemsPurchasedChecker()
    {
        bool ishaveToShowDialogMachineSelection = false;
        if (DailyBonusHandler.Instance.GetDailyBonusStatus() == (int)DailyBonusHandler.DailyBonusState.DeActivate)
        {
            int nextlevel = GameManager.Instance.GetCurrentLevel();

            // Levels 2 to 10 always qualify and level 1 never does. From 11 to 19, odd levels
            // qualify only with the flag set and even levels only without it; from 20 to 30 that
            // parity flips. Any level outside 1 to 30 matches no case and leaves the result false.
            switch (nextlevel)
            {
                case 1:
                    ishaveToShowDialogMachineSelection = false;
                    break;
                case 2: //for machine
                    ishaveToShowDialogMachineSelection = true;
                    break;

                case 3:
                    ishaveToShowDialogMachineSelection = true;
                    break;
                case 4:
                    ishaveToShowDialogMachineSelection = true;
                    break;
                case 5:
                    ishaveToShowDialogMachineSelection = true;

                    break;
                case 6:
                    ishaveToShowDialogMachineSelection = true;
                    break;
                case 7:
                    ishaveToShowDialogMachineSelection = true;
                    break;
                case 8:
                    ishaveToShowDialogMachineSelection = true;
                    break;
                case 9:
                    ishaveToShowDialogMachineSelection = true;
                    break;

                case 10:
                    ishaveToShowDialogMachineSelection = true;
                    break;

                case 11:
                    if (LevelSelection.Instance.onItemSToreFromMachineSelection == true)
                    {
                        ishaveToShowDialogMachineSelection = true;
                    }
                    else
                    {
                        ishaveToShowDialogMachineSelection = false;
                    }
                    break;

                case 12:
                    if (LevelSelection.Instance.onItemSToreFromMachineSelection == true)
                    {
                        ishaveToShowDialogMachineSelection = false;
                    }
                    else
                    {
                        ishaveToShowDialogMachineSelection = true;
                    }
                    break;

                case 13:
                    if (LevelSelection.Instance.onItemSToreFromMachineSelection == true)
                    {
                        ishaveToShowDialogMachineSelection = true;
                    }
                    else
                    {
                        ishaveToShowDialogMachineSelection = false;
                    }
                    break;

                case 14:
                    if (LevelSelection.Instance.onItemSToreFromMachineSelection == true)
                    {
                        ishaveToShowDialogMachineSelection = false;
                    }
                    else
                    {
                        ishaveToShowDialogMachineSelection = true;
                    }
                    break;

                case 15:
                    if (LevelSelection.Instance.onItemSToreFromMachineSelection == true)
                    {
                        ishaveToShowDialogMachineSelection = true;
                    }
                    else
                    {
                        ishaveToShowDialogMachineSelection = false;
                    }
                    break;

                case 16:
                    if (LevelSelection.Instance.onItemSToreFromMachineSelection == true)
                    {
                        ishaveToShowDialogMachineSelection = false;
                    }
                    else
                    {
                        ishaveToShowDialogMachineSelection = true;
                    }
                    break;

                case 17:
                    if (LevelSelection.Instance.onItemSToreFromMachineSelection == true)
                    {
                        ishaveToShowDialogMachineSelection = true;
                    }
                    else
                    {
                        ishaveToShowDialogMachineSelection = false;
                    }
                    break;

                case 18:
                    if (LevelSelection.Instance.onItemSToreFromMachineSelection == true)
                    {
                        ishaveToShowDialogMachineSelection = false;
                    }
                    else
                    {
                        ishaveToShowDialogMachineSelection = true;
                    }
                    break;

                case 19:

                    if (LevelSelection.Instance.onItemSToreFromMachineSelection == true)
                    {
                        ishaveToShowDialogMachineSelection = true;
                    }
                    else
                    {
                        ishaveToShowDialogMachineSelection = false;
                    }
                    break;

                case 20:
                    if (LevelSelection.Instance.onItemSToreFromMachineSelection == true)
                        ishaveToShowDialogMachineSelection = true;
                    else
                        ishaveToShowDialogMachineSelection = false;
                    break;

                case 21://after 20
                    if (LevelSelection.Instance.onItemSToreFromMachineSelection == true)
                    {
                        ishaveToShowDialogMachineSelection = false;
                    }
                    else
                    {
                        ishaveToShowDialogMachineSelection = true;
                    }
                    break;

                case 22:
                    if (LevelSelection.Instance.onItemSToreFromMachineSelection == true)
                    {
                        ishaveToShowDialogMachineSelection = true;
                    }
                    else
                    {
                        ishaveToShowDialogMachineSelection = false;
                    }
                    break;

                case 23:
                    if (LevelSelection.Instance.onItemSToreFromMachineSelection == true)
                    {
                        ishaveToShowDialogMachineSelection = false;
                    }
                    else
                    {
                        ishaveToShowDialogMachineSelection = true;
                    }
                    break;

                case 24:
                    if (LevelSelection.Instance.onItemSToreFromMachineSelection == true)
                    {
                        ishaveToShowDialogMachineSelection = true;
                    }
                    else
                    {
                        ishaveToShowDialogMachineSelection = false;
                    }
                    break;

                case 25:

                    if (LevelSelection.Instance.onItemSToreFromMachineSelection == true)
                    {
                        ishaveToShowDialogMachineSelection = false;
                    }
                    else
                    {
                        ishaveToShowDialogMachineSelection = true;
                    }
                    break;

                case 26:
                    if (LevelSelection.Instance.onItemSToreFromMachineSelection == true)
                        ishaveToShowDialogMachineSelection = true;
                    else
                        ishaveToShowDialogMachineSelection = false;
                    break;

                case 27:
                    if (LevelSelection.Instance.onItemSToreFromMachineSelection == true)
                    {
                        ishaveToShowDialogMachineSelection = false;
                    }
                    else
                    {
                        ishaveToShowDialogMachineSelection = true;
                    }
                    break;

                case 28:
                    if (LevelSelection.Instance.onItemSToreFromMachineSelection == true)
                    {
                        ishaveToShowDialogMachineSelection = true;
                    }
                    else
                    {
                        ishaveToShowDialogMachineSelection = false;
                    }
                    break;

                case 29:
                    if (LevelSelection.Instance.onItemSToreFromMachineSelection == true)
                    {
                        ishaveToShowDialogMachineSelection = false;
                    }
                    else
                    {
                        ishaveToShowDialogMachineSelection = true;
                    }
                    break;

                case 30:
                    if (LevelSelection.Instance.onItemSToreFromMachineSelection == true)
                    {
                        ishaveToShowDialogMachineSelection = true;
                    }
                    else
                    {
                        ishaveToShowDialogMachineSelection = false;
                    }
                    break;
            }

            bool shouldPurchase = false;
            if (ishaveToShowDialogMachineSelection == true)
            {
                // The chain pairs the two modes: entering level L with the flag set usually
                // resolves to the same item as finishing level L - 1 without it. For example,
                // finishing 12 gives 12 - 3 = 9 and entering 13 gives 13 - 4 = 9. Up to level 10
                // the offset is 3 with the flag and 2 without, and level 2 always uses 2 - 2 = 0.
                if (nextlevel <= 10)
                {
                    if (LevelSelection.Instance.onItemSToreFromMachineSelection == true && nextlevel != 2)
                    {
                        itemToBeUnlocked = StoreManager.Instance.storeItems[nextlevel - 3].itemName;
                    }
                    else
                    {
                        itemToBeUnlocked = StoreManager.Instance.storeItems[nextlevel - 2].itemName;
                    }
                }
                else if (nextlevel == 12)
                {

                    // Levels 12, 14, 16, 21, 23, 25, 27 and 29 qualify only without the flag, so
                    // these fixed offsets serve the finishing case.
                    itemToBeUnlocked = StoreManager.Instance.storeItems[nextlevel - 3].itemName;

                }
                 else if (nextlevel == 14)
                {

                    itemToBeUnlocked = StoreManager.Instance.storeItems[nextlevel - 4].itemName;

                }
                else if (nextlevel == 16)
                {

                    itemToBeUnlocked = StoreManager.Instance.storeItems[nextlevel - 5].itemName;

                }  
                else if (nextlevel == 21)
                {

                    itemToBeUnlocked = StoreManager.Instance.storeItems[nextlevel - 7].itemName;

                }
                else if (nextlevel == 23)
                {

                    itemToBeUnlocked = StoreManager.Instance.storeItems[nextlevel - 8].itemName;

                }
                else if (nextlevel == 25)
                {

                    itemToBeUnlocked = StoreManager.Instance.storeItems[nextlevel - 9].itemName;

                }
                else if (nextlevel == 27)
                {

                    itemToBeUnlocked = StoreManager.Instance.storeItems[nextlevel - 10].itemName;

                }
                else if (nextlevel == 29)
                {

                    itemToBeUnlocked = StoreManager.Instance.storeItems[nextlevel - 11].itemName;

                }
                else if (LevelSelection.Instance.onItemSToreFromMachineSelection == true)
                {
                    if (nextlevel == 11)
                    {
                        itemToBeUnlocked = StoreManager.Instance.storeItems[nextlevel - 3].itemName;
                    }
                    else if (nextlevel == 13)
                    {
                        itemToBeUnlocked = StoreManager.Instance.storeItems[nextlevel - 4].itemName;
                    }
                    else if (nextlevel == 15)
                    {
                        itemToBeUnlocked = StoreManager.Instance.storeItems[nextlevel - 5].itemName;
                    }
                    else if (nextlevel == 17)
                    {
                        itemToBeUnlocked = StoreManager.Instance.storeItems[nextlevel - 6].itemName;
                    }
                    else if (nextlevel == 22)
                    {
                        itemToBeUnlocked = StoreManager.Instance.storeItems[nextlevel - 8].itemName;
                    }
                    else if (nextlevel == 24)
                    {
                        itemToBeUnlocked = StoreManager.Instance.storeItems[nextlevel - 9].itemName;
                    }
                    else if (nextlevel == 26)
                    {
                        itemToBeUnlocked = StoreManager.Instance.storeItems[nextlevel - 10].itemName;
                    }
                    else if (nextlevel == 28)
                    {
                        itemToBeUnlocked = StoreManager.Instance.storeItems[nextlevel - 11].itemName;
                    }
                    else if (nextlevel == 30)
                    {
                        itemToBeUnlocked = StoreManager.Instance.storeItems[nextlevel - 12].itemName;
                    }
                    else
                    {
                        // With the flag set, levels 19 and 20 are the only qualifying levels left
                        // for this branch, giving 19 - 7 = 12 and 20 - 7 = 13.
                        itemToBeUnlocked = StoreManager.Instance.storeItems[nextlevel - 7].itemName;
                    }
                }
                else
                {
                    // Only level 18 reaches this branch, giving 18 - 6 = 12, because every other
                    // level that qualifies without the flag is matched above.
                    itemToBeUnlocked = StoreManager.Instance.storeItems[nextlevel - 6].itemName;
                }
                // GetInt gives 0 for a name never stored, so any item not marked 1 counts as still
                // to buy.
                if (PlayerPrefs.GetInt(itemToBeUnlocked) != 1)// Item not purchased before
                {
                    shouldPurchase = true;
                }
            }

            if (LevelSelection.Instance.onItemSToreFromMachineSelection == true)
            {
                // Checking if the previous Level has Items available for unlock/purchase. ex. Level 1 has no items so nothing to unlock on store.
                if (shouldPurchase)
                {
                    SoundsManager.Instance.PlaySound(SoundsManager.GameSounds.HOME_SFX);
                    GamePlay.Instance.ActivateStore(true);
                    // The dialog is filled from GetStoreItem(current level - 1), a separate lookup
                    // from the index used above for itemToBeUnlocked.
                    StoreItem _storeItem = StoreManager.Instance.GetStoreItem(GameManager.Instance.GetCurrentLevel() - 1);
                    StoreDialog.Instance.SetupStoreDialogue(_storeItem.levelId, _storeItem.itemName, _storeItem.itemPrice.cashRequired, _storeItem.itemPrice.coinsRequired);
                    GameStore.Instance.ActivateItemsStore(true, _storeItem.itemName);
                }
                else
                {
                    // Previous Level has no items to unlock & thus no store access. Just setup scene.
                    GamePlay.Instance.SetupScene();
                }
            }
            else
            {
                // Level-complete path: the dialog decides whether to offer the store from
                // shouldPurchase.
                GameDialogs.Instance.ShowLevelComplete(shouldPurchase);
            }
        }
        else
        {
            // Outside the DeActivate state, no item is offered on level complete.
            GameDialogs.Instance.ShowLevelComplete(false);
        }
    }



    /// <summary>
    /// Marks the item chosen by the last ItemsPurchasedChecker run as bought. It writes 1 only when
    /// the stored value is exactly -1; any other value, including the 0 that GetInt returns for a
    /// name never stored, leaves the key as it is.
    /// </summary>
    public void UpdateItemPurchasedStatus()
    {
        if (PlayerPrefs.GetInt(itemToBeUnlocked) == -1)// First time play or not unlocked before
        {
            PlayerPrefs.SetInt(itemToBeUnlocked, 1);// purchased
            PlayerPrefs.Save();
        }
    }

    //tutorial status

    public int GetTurorialStatus()
    {
        // -1 means the key was never stored. Start turns that into 0, so after Start this returns
        // 0 or whatever SetTurorialStatus last saved.
        return PlayerPrefs.GetInt("IsTutorialPlayed", -1);
    }

    public void SetTurorialStatus(int status)
    {

        PlayerPrefs.SetInt("IsTutorialPlayed", status);
        PlayerPrefs.Save();
    }
}
