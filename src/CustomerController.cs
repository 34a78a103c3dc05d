/*
 * Drives one customer at a counter: showing the customer, handing over their items one by one,
 * running a patience timer, and finally taking cash or a card. LoadCustomer stores the customer
 * and calls ShowCustomer, which starts the repeating CheckPatenceStatus timer. Each
 * ShowCustomerItem call shows the next item. After the last item it either moves to payment or
 * replays a cancelled item as a subtraction. The patience counter, the gesture lock and the
 * cash/card flags live in fields shared by these methods. HideCustomer and LoadNextCustomer stop
 * the timer, bank the earnings and ask GameManager for the next customer.
 */
using UnityEngine;
using UnityEngine.UI;
public class CustomerController : MonoBehaviour
{
    /// <summary>
    /// Assigned only when Start runs, so other scripts reading it before then see whatever it held
    /// previously.
    /// </summary>
    public static CustomerController Instance { get; private set; }
    [HideInInspector]
    public Item[] item;
    public GameObject _ItemObject;
    public Image customerGesture;
    public Image  customerEyes;
    public Image customerGestureAnimator;
    public RectTransform _creditcardPosition;
    public Image patenceBar;
    public GameObject patienceBarAnimation;
    public GameObject customerCard;
    public Transform customerCardPos;
    public GameObject customerCardContainer;
    public GameObject wrongeItemCloud;
    public bool shouldReceiveCash;
    public StockManager _StockManagerObj;
    public int levelWithAutoCollect = 4;
    public bool canChangeGestureForCardOrCash = true;
    /// <summary>
    /// Patience stage: 1 to 6 select the matching bar sprite on each tick, and 7 means patience has
    /// run out.
    /// </summary>
    int patenceBarCounter = 1;


    Customer m_customerObj;
    Sprite customerSprite;
    string customerName;
    [HideInInspector]
    public int currentItemId;
    /// <summary>
    /// Set by gesture 8 (cash) or 10 (card) in UpdateCustomerGesture and consumed once by ShowCash.
    /// </summary>
    bool  shouldShowCash, shouldShowCard;

    void Start()
    {
        Instance = this;
        // The patience bar, its pulse animation and the wrong-item cloud all start hidden until a
        // customer is being served.
        customerEyes.enabled = false;
        patenceBar.enabled = false;
        patenceBar.GetComponent<Animation>().enabled = false;
        wrongeItemCloud.SetActive(false);
        patienceBarAnimation.SetActive(false);
    }

    public void LoadCustomer (Customer customer, Sprite sprCustomer, string customerImage, Item[] objItem) {
        // Switches off any pulse still running from the previous customer's bar.
        patenceBar.GetComponent<Animation>().enabled = false;
        m_customerObj = customer;
        customerSprite = sprCustomer;
        customerName = customerImage;
        item = objItem;
        ShowCustomer();
    }


    public void ShowCustomer () {
       
        // On level 8, customer 5, the restock tutorial runs once, guarded by the saved flag. This
        // path returns before the sprite, animator or patience timer are set up.
        if (GameManager.Instance.GetCurrentLevel() == 8 && GameManager.Instance.currenrCustomerId == 5 && PlayerPrefs.GetInt("RestockItemTutorialStatus") == 0)
        {
			PlayerPrefs.SetInt("RestockItemTutorialStatus", 1);
			PlayerPrefs.Save();
            RestockItemTutorial.Instance.StartTutorial();
            return;
        }

        customerGesture.overrideSprite = customerSprite;
        customerGesture.SetNativeSize(); 

        GetComponent<Animator>().SetBool("showCustomer", true);
        GetComponent<Animator>().SetBool("male", true);
        GetComponent<Animator>().SetBool("done", false);

        PlayCustmerAnimation();

        if (GameManager.Instance.GetCurrentLevel() > 7 && DailyBonusHandler.Instance.GetDailyBonusStatus() == (int)DailyBonusHandler.DailyBonusState.DeActivate)
        {
            GameManager.Instance.customerObj.cashEarns = 0;
        }
        currentItemId = 0;
        if (DailyBonusHandler.Instance.GetDailyBonusStatus() == (int)DailyBonusHandler.DailyBonusState.Activated)
        {
            // InvokeRepeating fires after 10 seconds, then at each interval. With 15 the six bar
            // stages fall at 10, 25, 40, 55, 70 and 85 seconds, and the run-out check at 100.
            InvokeRepeating("CheckPatenceStatus", 10, 15);
        }
        else
        {
            if (GameManager.Instance.GetCurrentLevel() > 1)
            {
                int currentLevel = GameManager.Instance.GetCurrentLevel();
                if (currentLevel >= 7)
                {
                    InvokeRepeating("CheckPatenceStatus", 10, 8);
                }
                else
                {
                    // Levels 2 to 6 get a growing interval, e.g. level 4 gives 12 + 4 × 0.75 = 15
                    // seconds. Level 7 and above use a fixed 8.
                    InvokeRepeating("CheckPatenceStatus", 10, 12 + (currentLevel * 0.75f));
                }
            }
            else
            {
                InvokeRepeating("CheckPatenceStatus", 10, 15);
            }
        }
    }
	
	public void CheckItemsForRestock()
    {
    }

    /// <summary>
    /// Same setup as ShowCustomer without the tutorial check and the animation call. Here levels 7
    /// and above get a 10-second interval instead of 8.
    /// </summary>
    public void ShowCustomerForRestockTutorial()
    {
        customerGesture.overrideSprite = customerSprite;
        customerGesture.SetNativeSize();

        GetComponent<Animator>().SetBool("showCustomer", true);
        GetComponent<Animator>().SetBool("male", true);
        GetComponent<Animator>().SetBool("done", false);

        if (GameManager.Instance.GetCurrentLevel() > 7 && DailyBonusHandler.Instance.GetDailyBonusStatus() == (int)DailyBonusHandler.DailyBonusState.DeActivate)
        {
            GameManager.Instance.customerObj.cashEarns = 0;
        }
        currentItemId = 0;
        if (DailyBonusHandler.Instance.GetDailyBonusStatus() == (int)DailyBonusHandler.DailyBonusState.Activated)
        {
            InvokeRepeating("CheckPatenceStatus", 10, 15);
        }
        else
        {
            if (GameManager.Instance.GetCurrentLevel() > 1)
            {
                int currentLevel = GameManager.Instance.GetCurrentLevel();
                if (currentLevel >= 7)
                {
                    InvokeRepeating("CheckPatenceStatus", 10, 10);
                }
                else
                {
                    InvokeRepeating("CheckPatenceStatus", 10, 12+(currentLevel*0.75f));
                }
            }
            else
            {
                InvokeRepeating("CheckPatenceStatus", 10, 15);
            }
        }
        
    }


    public void PlayCustmerAnimation()
    {
        // Reads the single character at index 13 of the customer image name as the customer
        // number. int.Parse throws if that character is not a digit, and Substring throws if the
        // name is shorter than 14 characters.
        int customerNumber =  int.Parse(customerName.Substring(13, 1));

        PlayCustomerAnimation(customerNumber);
    }




    public void ShowCustomerItem()
    {

        // currentItemId is both the count of items handed over and the index of the next one;
        // ShowCustomer resets it to 0.
        if (currentItemId < item.Length)
        {

            ItemController.Instance.shouldUpdateCash = true;

            // An item that is out of stock is skipped, and its price is still added to the
            // denomination total; the customer then hands over the next item, or pays.
            if (DailyBonusHandler.Instance.GetDailyBonusStatus() == (int)DailyBonusHandler.DailyBonusState.DeActivate && !_StockManagerObj.isItemInStock(item[currentItemId].itemName))
            {
                CashManager.Instance.totalForDenomination += (float)item[currentItemId].itemPrice;
                currentItemId += 1;
                // Recursion keeps skipping until an in-stock item is found or the list ends, which
                // then drops into the payment branch below.
                ShowCustomerItem();
                return;
            }
            

            Sprite customerItem = (Sprite)Resources.Load("2D/GamePlay/gp_items/" + item[currentItemId].itemName, typeof(Sprite));
            ItemController.Instance.ShowItem(customerItem, item[currentItemId],item[currentItemId].itemName,item[currentItemId].itemPrice);
            if (DailyBonusHandler.Instance.GetDailyBonusStatus() == (int)DailyBonusHandler.DailyBonusState.DeActivate)
            {
                // Stock is only consumed outside the daily bonus mode, matching the skip check
                // above.
                _StockManagerObj.DecreaseStockItem(item[currentItemId].itemName);
            }
            currentItemId += 1;
            
            
            patenceBar.enabled = true;


        }
        else
        {

            bool shouldFail = false;
            int failItemId = 0;

            // No break, so if several items are flagged, the last one in the array decides which
            // item is replayed.
            for (int i = 0; i < item.Length; i++)
            {
                if (item[i].shouldCancle)
                {
                    failItemId = item[i].itemId;
                    shouldFail = true;
                }
            }
            if (!shouldFail)
            {
                int machineType = 1;
                // GetInt returns 0 for a missing key, so a player who never stored POSTutorial
                // also gets machine type 3.
                if (GameManager.Instance.GetUnlockedMachines() >= 3 || PlayerPrefs.GetInt("POSTutorial") == 0 || DailyBonusHandler.Instance.GetDailyBonusStatus() == (int)DailyBonusHandler.DailyBonusState.Activated)
                {
                    machineType = 3;
                }
                if (machineType == 3)
                {
                    CashManager.Instance.ShowCash();
                    CashManager.CashManagerStatesEnum = CashManager.CashManagerStates.ReceiveCash;
                    ItemController.Instance.gameObject.SetActive(false);
                    CashManager.CashManagerStatesEnum = CashManager.CashManagerStates.None;
                }
                else
                {
                    CashManager.CashManagerStatesEnum = CashManager.CashManagerStates.Total;
                    SoundsManager.Instance.PlaySound(SoundsManager.GameSounds.HelpDialog_SFX);
                    GamePlay.Instance.ShowDialog(2);
                }
            }
            else if(shouldFail)
            {
                Instance.wrongeItemCloud.SetActive(true);

                // Treats itemId as a 1-based position in this customer's item array, e.g. itemId 2
                // maps to item[1].
                currentItemId = failItemId - 1;
                string itemName = item[currentItemId].itemName;
                // The price is negated so the cancelled item is shown as an amount to take back,
                // in line with the Subtract state set below.
                double price = -item[currentItemId].itemPrice;
                {
                    Sprite customerItem = (Sprite)Resources.Load("2D/GamePlay/gp_items/" + item[currentItemId].itemName, typeof(Sprite));
                    ItemController.Instance.ShowItem(customerItem, item[currentItemId], itemName, price);
                }
               
                CashManager.CashManagerStatesEnum = CashManager.CashManagerStates.Subtract;

                // The help dialog is skipped only when exactly three machines are unlocked and the
                // level is not 1.
                if (GameManager.Instance.GetUnlockedMachines() != 3 || GameManager.Instance.GetCurrentLevel() == 1)
                {
                    SoundsManager.Instance.PlaySound(SoundsManager.GameSounds.HelpDialog_SFX);
                    GamePlay.Instance.ShowDialog(0);
                }
                if (GameManager.Instance.GetCurrentLevel() >= 8)
                {
                    // From level 8 the cancelled item goes back into stock, offsetting the
                    // decrease made when it was handed over.
                    _StockManagerObj.IncreaseStockItem(itemName);
                }
                {
                    item[currentItemId].isCancled = true;
                }
            }
            // Set in both the payment and cancel branches; only LevelFailed sets it back to false.
            GameManager.Instance.isLevelSucceed = true;
        }

    }

    public void HideCustomer() {

        CancelInvoke("CheckPatenceStatus");

        GetComponent<Animator>().SetBool("done", true);
        GetComponent<Animator>().SetBool("showCustomer", false);

        patenceBar.enabled = false;

        // The short delay lets the animator flags above take effect before the particles start.
        Invoke("PlayCashAnimation", 0.07f);
    }

    void PlayCashAnimation()
    {
        ParticlesHandler.Instance.playCashAnimation();

        // Reads GameManager's customer record, not m_customerObj.
        if(GameManager.Instance.customerObj.goldEarned > 0)
        {
            ParticlesHandler.Instance.playGoldAnimation();
        }
    }
	
	public void LoadNextCustomer () {

        Instance.StopCustomerAnimation();
        PlayerPrefs.SetInt("TutorialPreReq", 0);
        PlayerPrefs.Save();
        CashManager.Instance.isTutorialCashAdded = false;
        // Earnings are banked only if the customer was not failed; LevelFailed clears this flag.
        if (GameManager.Instance.isLevelSucceed)
        {
            GameManager.Instance.totalCashPerLevel += m_customerObj.cashEarns;
            GameManager.Instance.totalGoldPerLevel += m_customerObj.goldEarned;
            StocksManager.Instance.UpdateGold(m_customerObj.goldEarned, true);
            StocksManager.Instance.UpdateCash(m_customerObj.cashEarns, true);
            GamePlayHeader.Instance.UpdateCustomerOnHeader();
            GamePlayHeader.Instance.UpdateCashOnHeader();
        }

        // Cancels every pending Invoke on this component, including a queued PlayCashAnimation or
        // LevelFailedOnPatienceBarExit, not just the patience timer.
        CancelInvoke();
        patenceBarCounter = 1;
        // Puts the bar back to its first stage so the next customer starts with full patience.
        Sprite patenceBarCounterSprite = (Sprite)Resources.Load("2D/GamePlay/gp_ch_patience-bar/gp_ch_patience-bar-1", typeof(Sprite));
        patenceBar.sprite = patenceBarCounterSprite;
        
        GameManager.Instance.LoadCustomer();
    }

    void CheckPatenceStatus()
    {
        if (patenceBarCounter <= 6)
        {
            Sprite patenceBarCounterSprite = (Sprite)Resources.Load("2D/GamePlay/gp_ch_patience-bar/gp_ch_patience-bar-" + patenceBarCounter, typeof(Sprite));
            patenceBar.sprite = patenceBarCounterSprite;
            // Stages 2, 4 and 6 pass their number as a gesture: 4 switches to the normal face, 6
            // to the angry face, and 2 only reaches the animator.
            if (patenceBarCounter % 2 == 0)
            {
                UpdateCustomerGesture(patenceBarCounter);
            }
            if (patenceBarCounter == 6)
            {
                // The pulse on the last stage is shown only from levelWithPowerUps onward or in
                // daily bonus mode.
                if (GameManager.Instance.GetCurrentLevel() >= ItemController.Instance.levelWithPowerUps || DailyBonusHandler.Instance.GetDailyBonusStatus() == (int)DailyBonusHandler.DailyBonusState.Activated)
                {
                    patenceBar.GetComponent<Animation>().enabled = true;
                }
            }

            patenceBarCounter++;
        }
        else
        {
            // Level 1 and daily bonus mode fail at once; other levels stop the pulse and item
            // animation and offer the save-me alert instead.
            if (GameManager.Instance.GetCurrentLevel() == 1 || DailyBonusHandler.Instance.GetDailyBonusStatus() == (int)DailyBonusHandler.DailyBonusState.Activated)
            {
                LevelFailedOnPatienceBarExit();
            }
            else
            {
                patenceBar.GetComponent<Animation>().enabled = false;
                patenceBar.transform.localScale = new Vector3(1f, 1f, 1f);
                if (_ItemObject.GetComponent<Animator>().enabled == true)
                {
                    _ItemObject.GetComponent<Animator>().enabled = false;
                }
                GameDialogs.Instance.ShowSaveMeAlert();
            }
        }
    }

    void LevelFailedOnPatienceBarExit()
    {
        LevelFailed();
    }
    void PlayCustomerAnimation(int customerNumber)
    {
        customerGestureAnimator.GetComponent<Animator>().SetInteger("Character", customerNumber);


        if (customerNumber == 4 || customerNumber == 1)
        {
            Sprite  m_sprite = (Sprite)Resources.Load("Game play/gpcha" + customerNumber + "/gp_character-eye-blink", typeof(Sprite));
            customerEyes.overrideSprite = m_sprite;
        }
        Debug.Log("Customer Name : " + customerNumber);
    }

    public void StopCustomerAnimation()
    {
        customerGestureAnimator.GetComponent<Animator>().SetInteger("Character", 0);
        customerGestureAnimator.GetComponent<Animator>().SetTrigger("reset");
        customerGestureAnimator.GetComponent<Animator>().SetInteger("gesture", 0);
    }

    /// <summary>
    /// Receives the save-me result. Saving stops the timer with the bar held at stage 6 and a happy
    /// face (gesture 50). Declining shows stage 7 with the angry face and fails the level after one
    /// second.
    /// </summary>
    public void SaveMeAlertCallback(bool isSaved)
    {
        if (isSaved)
        {
            CancelInvoke("CheckPatenceStatus");

            // The timer is cancelled and not restarted here, so the bar stays at this stage.
            patenceBarCounter = 6;
            Sprite m_sprite = (Sprite)Resources.Load("2D/GamePlay/gp_ch_patience-bar/gp_ch_patience-bar-6", typeof(Sprite));
            patenceBar.sprite = m_sprite;

            UpdateCustomerGesture(50);
        }
        else
        {
            patenceBarCounter = 7;
            Sprite m_sprite = (Sprite)Resources.Load("2D/GamePlay/gp_ch_patience-bar/gp_ch_patience-bar-7", typeof(Sprite));
            patenceBar.sprite = m_sprite;

            UpdateCustomerGesture(6);

            Invoke("LevelFailedOnPatienceBarExit", 1);
        }


    }

    void RemoveCurrentCustomer () {


        GamePlay.Instance.HideGameElements(false);
        ItemController.Instance.ShowBag(false);
        GameManager.Instance.HideCustomer();
    }

    public void UpdateCustomerGesture(int gestureId)
    {

        // The animator gesture is frozen while a cash or card gesture is pending; the sprite swap
        // in the switch still happens.
        if (canChangeGestureForCardOrCash)
        {
            customerGestureAnimator.gameObject.GetComponent<Animator>().SetInteger("gesture", gestureId);
        }
        // Sprites are loaded by suffixing the customer image name, e.g. "-angry". Ids other than
        // 4, 6, 8, 10 and 50 change no sprite.
        switch (gestureId)
        {
            case 4:
                Sprite normalGesture = (Sprite)Resources.Load("2D/GamePlay/gp_characters/" + customerName + "-normal", typeof(Sprite));
                customerGesture.overrideSprite = normalGesture;
                customerGesture.SetNativeSize(); 
                break;
            case 6:
                Sprite angryGesture = (Sprite)Resources.Load("2D/GamePlay/gp_characters/" + customerName + "-angry", typeof(Sprite));
                customerGesture.overrideSprite = angryGesture;
                customerGesture.SetNativeSize(); 
                break;
            case 8:
                // Locks animator gesture changes until ShowCash consumes the pending cash or card.
                canChangeGestureForCardOrCash = false;
                Sprite patientWithCashGesture = (Sprite)Resources.Load("2D/GamePlay/gp_characters/" + customerName + "-with-cash", typeof(Sprite));
                customerGesture.overrideSprite = patientWithCashGesture;
                customerGesture.SetNativeSize(); 
                shouldShowCash = true;
                shouldShowCard = false;
                break;
            case 10:
                canChangeGestureForCardOrCash = false;
                Sprite patientWithCardGesture = (Sprite)Resources.Load("2D/GamePlay/gp_characters/" + customerName + "-with-card", typeof(Sprite));
                customerGesture.overrideSprite = patientWithCardGesture;
                customerGesture.SetNativeSize(); 
                shouldShowCash = false;
                shouldShowCard = true;
                break;
            case 50:
                Sprite happyGesture = (Sprite)Resources.Load("2D/GamePlay/gp_characters/" + customerName + "-happy", typeof(Sprite));
                customerGesture.overrideSprite = happyGesture;
                customerGesture.SetNativeSize(); 
                break;
        }
    }

    public void CancelPatenceBarInvoke()
    {
        CancelInvoke("CheckPatenceStatus");
        patenceBar.GetComponent<Animation>().enabled = false;
        // Resets the scale so the bar is not left at whatever size the pulse animation had
        // reached.
        patenceBar.transform.localScale = new Vector3 (1f,1f,1f);
    }

    public void LevelFailed()
    {
        CancelInvoke("CheckPatenceStatus");
        patenceBarCounter = 1;
        Sprite patenceBarCounterSprite = (Sprite)Resources.Load("2D/GamePlay/gp_ch_patience-bar/gp_ch_patience-bar-1", typeof(Sprite));
        patenceBar.sprite = patenceBarCounterSprite;
        patenceBar.enabled = false;
        // Marks the customer as failed so LoadNextCustomer will not add this customer's earnings.
        GameManager.Instance.isLevelSucceed = false;
        GameManager.Instance.isCustomerFailed = true;
        GameDialogs.Instance.ShowLevelFailed();
    }

    public void ShowCash () {
        // Only one of the two flags is ever true after UpdateCustomerGesture, so at most one
        // branch runs per pending gesture.
        if (shouldShowCash)
        {
            GamePlay.Instance.HidePointer();
            shouldShowCash = false;
            canChangeGestureForCardOrCash = true;
            CashManager.CashManagerStatesEnum = CashManager.CashManagerStates.ReceiveCash;
            SoundsManager.Instance.PlaySound(SoundsManager.GameSounds.HelpDialog_SFX);
            GamePlay.Instance.ShowDialog(4);
            CashManager.Instance.ActivateCashReceiveAnimation(true);
            if (GameManager.Instance.GetCurrentLevel() == 1 && DailyBonusHandler.Instance.GetDailyBonusStatus() == (int)DailyBonusHandler.DailyBonusState.DeActivate)
            {
                UserManual.Instance.ShowHelpForTutorial();
            }
            UpdateCustomerGesture(4);
            CustomerCashHandler.Instance.ShowNotes();
            ItemController.Instance.ShowCalculator();
        }
        if (shouldShowCard)
        {
            // A card payment clears the accumulated denomination total, including prices added for
            // skipped items.
            CashManager.Instance.totalForDenomination= 0;
            GamePlay.Instance.HidePointer();
            GamePlay.Instance.HideDialog();
            shouldShowCard = false;
            canChangeGestureForCardOrCash = true;
            UpdateCustomerGesture(4);
            GameObject creditCard = Instantiate(customerCard, customerCardContainer.transform.position, Quaternion.identity) as GameObject;
            creditCard.name = "CreditCard";
            // The card has no parent yet, so this value is also its local position. SetParent with
            // worldPositionStays false keeps it as (-40, -159, 0) relative to the container.
            creditCard.transform.position = new Vector3(-40f, -159f, 0f);
            creditCard.transform.SetParent(customerCardContainer.transform, false);

            // Components are only added when the prefab lacks them, so settings already on the
            // prefab are left as they are.
            if (creditCard.GetComponent<BoxCollider2D>() == null)
            {
                creditCard.AddComponent<BoxCollider2D>();
                creditCard.GetComponent<BoxCollider2D>().isTrigger = true;
            }

            if (creditCard.GetComponent<Rigidbody2D>() == null)
            {
                creditCard.AddComponent<Rigidbody2D>();
                creditCard.GetComponent<Rigidbody2D>().isKinematic = true;
                creditCard.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezeAll;
            }

            if (creditCard.GetComponent<DragAndDrop>() == null)
            {
                creditCard.AddComponent<DragAndDrop>();
            }

            if (creditCard.GetComponent<IEventSystemItemDrag>() == null)
            {
                creditCard.AddComponent<IEventSystemItemDrag>();
                creditCard.GetComponent<IEventSystemItemDrag>().ReturnToOrigin = true;
                creditCard.GetComponent<IEventSystemItemDrag>().MoveBackSpeed = 8.0f;
                creditCard.GetComponent<IEventSystemItemDrag>()._CustomStartPosition = _creditcardPosition;
            }
            creditCard.GetComponent<Animator>().enabled = false;
            // Find looks the card up by the name given above to point the hand indicator from it
            // to the card machine.
            var sourcePosition = GameObject.Find("CreditCard").transform.position;
            Vector3 destinationPosition = GameObject.Find("CreditCardMachine").transform.position;
            GamePlay.Instance.ShowHandIndicator(sourcePosition, destinationPosition);
        }
    }
    
    public Customer GetCurrentCustomer()
    {
        return m_customerObj;
    }
}
