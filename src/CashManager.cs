/*
 * Runs a cash-register keypad minigame. Keyed digits are stored as strings and turned into a
 * number by SaveItemData. Depending on the static CashManagerStatesEnum and the flags
 * isPaidByCard, isCashReceived and isMinusPressed, that number is checked against the item price,
 * the scanned total, the cash handed over or the negated item price. ProcessTransection routes
 * each key, and on level 1 outside daily-bonus play it first asks UserManual whether the key is
 * the expected one. After a correct cash total, CalculateTotal sets the change due and the drawer
 * opens. BalanceChecker sums the change returned, and an exact match chains through delayed Invoke
 * calls to hiding the drawer and showing a draggable receipt, so those method names must not
 * change.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// Other scripts reach the component through Instance. Its state lives in instance fields plus the
/// static CashManagerStatesEnum.
/// </summary>
public class CashManager : MonoBehaviour {


    /// <summary>
    /// Current keypad mode: most keys in ProcessTransection act only when it matches. Being static,
    /// it is shared by all instances and keeps its value after this component is destroyed. The Add
    /// start value is set only when the type is first initialized.
    /// </summary>
    public static CashManagerStates CashManagerStatesEnum = CashManagerStates.Add;

    /// <summary>
    /// Integer-part digits in the order they were keyed, one string per key. SaveItemData parses
    /// each one with int.Parse.
    /// </summary>
    private ArrayList realValues;
    /// <summary>
    /// Fraction digits keyed after Point. SaveItemData reads them only while isPointPressed is set.
    /// </summary>
    private ArrayList imaginaryValues;

    /// <summary>
    /// New parent for the non-receipt children that DestroyChilds moves out of the receipt
    /// container.
    /// </summary>
    public GameObject _customerCash;
    /// <summary>
    /// Handed to the receipt's IEventSystemItemDrag as its custom start position, where the receipt
    /// moves back to.
    /// </summary>
    public RectTransform _cashReceiptTrans;
    public RectTransform _cardReceiptOriginPos;
    /// <summary>
    /// Target of the hand indicator shown by ReturnBalance.
    /// </summary>
    public GameObject _customerObjPos;
    /// <summary>
    /// Set by the Point key; while it is true, digit keys fill the fraction list. ClearData and
    /// SaveItemData both clear it.
    /// </summary>
    bool isPointPressed;
    /// <summary>
    /// Set when CashReceived is accepted, so that Total checks the keyed amount against
    /// receivedNotes. CalculateTotal and the Minus key clear it.
    /// </summary>
    bool isCashReceived;
    /// <summary>
    /// Set by the Minus key. A correct Total clears it, and so does ClearData, which also switches
    /// the mode back to Subtract.
    /// </summary>
    bool isMinusPressed;

    //Game Objects
    public GameObject calculator;
    public GameObject itemScanner;
    public GameObject dot;
    public GameObject minus;
    public GameObject drawer;
    public GameObject pf_cashReceiver;
    public Transform cashReceiverPos;
    public GameObject cashReceiverObj;
    public GameObject receiptReturnStartIndication;
    public GameObject pf_cashReceipt;
    public Transform cashReceiptPos1;
    public Transform cashReceiptPos2;
    /// <summary>
    /// Receipt made by the latest ShowCashReceipt. Only that one is reached by AddReceiptComponents
    /// and the Hide methods.
    /// </summary>
    GameObject cashReceiptObj;
    public GameObject cashReceiveBtn;
    public GameObject dataWindow;
    /// <summary>
    /// DestroyChilds empties all three containers. In the receipt container, children whose names
    /// contain ItemReceipt are destroyed and the rest go back under _customerCash.
    /// </summary>
    public GameObject _cashContainer;
    public GameObject _coinsContainer;
    public GameObject _receiptContainer;

    /// <summary>
    /// Cleared by BalanceChecker on level 1 when the returned sum has a .5 fraction and is still
    /// short.
    /// </summary>
    [HideInInspector]
    public bool isTutorialCashAdded = false;
    [HideInInspector]
    public bool isBalanceReceived = false;
    /// <summary>
    /// Cleared by BalanceReturned once the change has been fully returned.
    /// </summary>
    [HideInInspector]
    public bool shouldBalanceReturn = false;
    [HideInInspector]
    public bool isTransectionDone = false;
    /// <summary>
    /// Chooses the card path on Total, where the keyed amount must match allItemsPrice.
    /// ShowCashReceipt resets it.
    /// </summary>
    [HideInInspector]
    public bool isPaidByCard = false;

    //Text Objects
    public Text realValueText;
    /// <summary>
    /// Shows the keyed digits, like realValueText. ProcessTransection limits each part to three
    /// characters by checking the text length, not the list size.
    /// </summary>
    public Text imaginaryValueText;
    public Text totalPriceText;
    /// <summary>
    /// Holds an error message until ClearData or ResetCalculator empties it.
    /// </summary>
    public Text incorrectPriceText;
    public Text balanceText;


    //Local Varaibels
    int oldRealDigit = 0;
    /// <summary>
    /// Cash handed over by the customer. A cash Total passes only when the keyed amount equals it
    /// in cents.
    /// </summary>
    [HideInInspector]
    public int receivedNotes;
    /// <summary>
    /// Serves as the running scanned total in ShowDataWindow and as the keypad value written by
    /// SaveItemData. A keypad evaluation therefore replaces the scanned sum, while
    /// GameManager.allItemsPrice keeps its own copy.
    /// </summary>
    public double currentTotal = 0;
    public float totalForDenomination = 0;
    /// <summary>
    /// Change due, set by CalculateTotal as the keyed cash minus allItemsPrice. BalanceChecker and
    /// GetPointerPositionAt read it.
    /// </summary>
    double balance = 0;
    /// <summary>
    /// Running sum of the change returned so far. BalanceChecker adds to it, and BalanceReturned
    /// sets it back to 0.
    /// </summary>
    double balanceCount = 0;
    /// <summary>
    /// Position in the GetPointerPositionAt list for the next hint. It goes back to 0 when the list
    /// runs out or UpdateDragStatusCashReceiver is called.
    /// </summary>
    int cashReturnHelpCounter =  0;
    /// <summary>
    /// Working value for GetPointerPositionAt: the change still left after each note is taken.
    /// </summary>
    double balanceToReturn;
    /// <summary>
    /// Set in Start, not Awake, so it stays null until this object's Start has run.
    /// </summary>
    public static CashManager Instance { get; private set; }
    /// <summary>
    /// Creates the digit lists and hides the keypad, scanner, drawer and data window until they are
    /// asked for.
    /// </summary>
    void Start()
    {
        Instance = this;
        UpdateDragStatusCashReceiver(false);
        realValues = new ArrayList();
        imaginaryValues = new ArrayList();
        calculator.SetActive(false);
        itemScanner.SetActive(false);
        dot.SetActive(false);
        minus.SetActive(false);
        balanceText.gameObject.SetActive(false);
        drawer.SetActive(false);
        dataWindow.SetActive(false);
        // The receiver's position is captured before it is deactivated, and DestroyChilds moves
        // the receiver back here.
        cashReceiverObjStartPosition = cashReceiverObj.transform.position;
        cashReceiverObj.SetActive(false);
    }

    int realVlaueMulFact = 10;
    /// <summary>
    /// Divisor for the next decimal digit: 10 for the first, 100 for the second and so on.
    /// SaveItemData and ClearData reset it to 10.
    /// </summary>
    double imgnVlaueDivFact = 10;

    public void ShowCalculator()
    {
        calculator.SetActive(true);
    }

    public void ShowScanner()
    {
        itemScanner.SetActive(true);
    }

    public void HideCalculator()
    {
        calculator.SetActive(false);
    }

    // Show POS Keypad Menu
    public void CalculationMenu(Button button)
    {
        ProcessTransection(button.name);
    }

    /// <summary>
    /// Turns the keyed digit lists into currentTotal. For example, keys 1, 2, 5, Point, 5, 0 give
    /// 125 + 0.5 + 0.00 = 125.5. oldRealDigit and imgnVlaueDivFact start afresh at each call, so
    /// an entry keyed on after a wrong one is read whole: 1, then 2, reads 12.
    /// </summary>
    private void SaveItemData()
    {
        // Each integer digit shifts the value built so far by one place: 1, then 12, then 125.
        int realNumber = 0;
        double immaginaryNumber = 0;
        oldRealDigit = 0;
        imgnVlaueDivFact = 10;
        
        for (int i = 0; i < realValues.Count; i++)
        {
            string digitValue = realValues[i].ToString();
            int digitvalue = int.Parse(digitValue);
            realNumber = digitvalue;
            realNumber = (oldRealDigit * 10) + realNumber;
            oldRealDigit = realNumber;
            realVlaueMulFact *= 10;
        }

        // Reading the fraction clears isPointPressed. A second call without a new Point press
        // therefore ignores the fraction digits and returns only the integer part.
        if (isPointPressed)
        {
            isPointPressed = false;
            for (int i = 0; i < imaginaryValues.Count; i++)
            {
                string digitValue = imaginaryValues[i].ToString();
                double digitvalue = double.Parse(digitValue);
                immaginaryNumber = immaginaryNumber + (digitvalue / imgnVlaueDivFact);
                imgnVlaueDivFact *= 10;
            }
        }
        // realNumber is an int; with at most three integer digits it stays within 999.
        currentTotal = realNumber + immaginaryNumber;
    }

    //Validate payment update
    public bool ValidateEntry(double cashEntered, double cashRequired)
    {
        // Example: 12.5 entered against 12.50 rounds both to 12.5 and matches, while 12.49 does
        // not.
        bool isValidEntry = false;

        // Compared in whole cents: summed tenths and hundredths may differ from the price in the
        // last bits.
        if (System.Math.Round(cashEntered, 2) == System.Math.Round(cashRequired, 2))
        {
            isValidEntry = true;
        }

        return isValidEntry;
    }

    //Clear POS values
    public void ClearData()
    {
        // Resets only the keypad entry. currentTotal, allItemsPrice and the total text are kept,
        // which is why callers can still read currentTotal after calling it.
        minus.SetActive(false);
        isPointPressed = false;
        // Clearing a pending minus entry returns the keypad to Subtract mode, so Minus can be
        // pressed again.
        if (isMinusPressed)
        {
            isMinusPressed = false;
            CashManagerStatesEnum = CashManagerStates.Subtract;
        }

        realValues.Clear();
        imaginaryValues.Clear();
        realValueText.text = "";
        imaginaryValueText.text = "";
        incorrectPriceText.text = "";
        realVlaueMulFact = 10;
        imgnVlaueDivFact = 10;
        oldRealDigit = 0;
        dot.SetActive(false);
    }

    /// <summary>
    /// Also clears the total and balance texts; the balance value itself is kept.
    /// </summary>
    public void ResetCalculator(){
        totalPriceText.text = "";
        incorrectPriceText.text = "";
        balanceText.text = "";
        ClearData();
    }

    //Open cash drawer animation
    public void ShowDrawer()
    {
       
        // Works only in OpenDrawer mode. Switching to None at once makes repeated presses do
        // nothing.
        if (CashManagerStatesEnum == CashManagerStates.OpenDrawer)
        {
            CashManagerStatesEnum = CashManagerStates.None;
            GamePlay.Instance.HideDialog();
            GamePlay.Instance.HidePointer();
            drawer.SetActive(true);
            drawer.GetComponent<Animator>().Play("anim_show_drawer");
            // After 1.1 s, the drawer animation has had time to play and DrawerHandler is told the
            // drawer is in place. Invoke finds the method by its string name.
            Invoke("Showdrawer", 1.1f);
        }
    }

    /// <summary>
    /// Called only through the Invoke in ShowDrawer.
    /// </summary>
    void Showdrawer()
    {
        DrawerHandler.Instance.DrawerPlaced();
    }

    public void ShowAutoCollectPowerUpTutoriL()
    {
        // The alert appears only when all four conditions hold. A missing AutoCollectDlgAvailable
        // key reads as 0, which counts as not yet shown.
        if (GameManager.Instance.GetCurrentLevel() == CustomerController.Instance.levelWithAutoCollect && PlayerPrefs.GetInt("AutoCollectDlgAvailable", 0) == 0 && GameManager.Instance.currenrCustomerId >= 2 && DailyBonusHandler.Instance.GetDailyBonusStatus() == (int)DailyBonusHandler.DailyBonusState.DeActivate)
        {
            
            GameDialogs.Instance.ShowAutoCollectAlert();
            GamePlayHeader.Instance.shouldAllowAutoCollect = true;
        }
        else
        {
             // Only this branch sets the game to Running; the alert branch leaves the game state
             // unchanged.
             GameManager.GameStateEnum = GameManager.GameState.Running;
        }
    }
    
    //Close cash drawer
    public void HideDrawer()
    {
        // Closes the drawer and always goes on to create a receipt. BalanceReceived reaches it
        // through this path.
        drawer.GetComponent<DrawerHandler>().drawerIsPlaced = false;
        DrawerHandler.Instance.DeactivateCash();
        drawer.GetComponent<Animator>().Play("anim_hide_drawer");
        ShowCashReceipt();
    }

    public void RemoveDrawer()
    {
        // Same animation as HideDrawer, but it neither deactivates the drawer cash nor makes a
        // receipt.
        drawer.GetComponent<DrawerHandler>().drawerIsPlaced = false;
        drawer.GetComponent<Animator>().Play("anim_hide_drawer");
    }
    /// <summary>
    /// Adds one returned piece of cash to balanceCount and returns whether it was accepted.
    /// Example: balance 7.5 with 5 already returned. Adding 5 makes 10, which is over 7.5, so it
    /// returns false and the sum stays 5. Adding 2.5 makes exactly 7.5, so the sum is kept and
    /// BalanceReturned runs.
    /// </summary>
    public bool BalanceChecker(double cash)
    {
        bool isValidInput = false;

        double bal = balanceCount + cash;

        // A sum over the change due is refused unless it prints the same as balance. In that case
        // the return is treated as complete.
        if (cash > balance || bal > balance)
        {
            // Compares the printed forms of the doubles rather than their raw values.
            if (bal.ToString() == balance.ToString())
            {
                BalanceReturned();
                return true;
            }
            else
                return false;
        }

        // The new sum is committed only once it is known not to exceed the balance.
        balanceCount = bal;
        //If Tutorial update tutorial status
        // Level 1 tutorial outside daily-bonus play: when the running sum has a .5 fraction and is
        // still short, the tutorial-cash flag is cleared again.
        if (GameManager.Instance.GetCurrentLevel() == 1 && DailyBonusHandler.Instance.GetDailyBonusStatus() == (int)DailyBonusHandler.DailyBonusState.DeActivate)
        {
            GamePlay.Instance.HidePointer();

            // The remainder after division by 1 is the fraction part: 2.5 % 1 is 0.5.
            double rem = bal % 1;
            if ((rem == 0.5) && (balanceCount < balance))
            {
                CashManager.Instance.isTutorialCashAdded = false;
            }

        }




        isValidInput = true;

        // Same printed-form comparison as above. An exact match ends the return right away.
        if (balanceCount.ToString() == balance.ToString())
        {
            BalanceReturned();
        }

        return isValidInput;
    }

    /// <summary>
    /// Resets the return state. One second later, BalanceReceived runs HideDrawer, which creates
    /// the receipt.
    /// </summary>
    void BalanceReturned()
    {
        balanceCount = 0;
        shouldBalanceReturn = false;
        

        DrawerHandler.Instance.DeactivateCash();
        Invoke("BalanceReceived", 1);
        GamePlay.Instance.StopReturnCashPointer();
    }
    /// <summary>
    /// Example: 20 keyed as received against items totalling 12.5 gives balance 7.5, shown as
    /// "Balance = 7.5". It must run after SaveItemData, because it reads currentTotal.
    /// </summary>
    void CalculateTotal()
    {
        totalPriceText.text = "Total = 0";
        balance = currentTotal - GameManager.Instance.allItemsPrice;
        balanceText.gameObject.SetActive(true);
        balanceText.text = "Balance = " + balance;
        // Clears the keypad only after balance has been computed from currentTotal; ClearData
        // leaves currentTotal as it is.
        ClearData();

        SoundsManager.Instance.PlaySound(SoundsManager.GameSounds.HelpDialog_SFX);
        //Tell Cashier to return balance
        GamePlay.Instance.ShowDialog(5);
        // With the flag cleared, a further Total press no longer repeats the cash check.
        isCashReceived = false;
    }

    
    
    
   
    /// <summary>
    /// Called only through the Invoke in BalanceReturned.
    /// </summary>
    void BalanceReceived()
    {
        HideDrawer();
    }

    /// <summary>
    /// Makes the cash receiver draggable and points the hand from the receiver to the customer.
    /// </summary>
    public void ReturnBalance()
    {
        UpdateDragStatusCashReceiver(true);
        Vector3 from = cashReceiverObj.transform.position;
        Vector3 to = _customerObjPos.transform.position;
        GamePlay.Instance.ShowHandIndicator(from, to);
    }

    public void ActivateCashReceiver()
    {
        cashReceiverObj.SetActive(true);
    }

    Vector3 cashReceiverObjStartPosition = Vector3.zero;

    //Show cash receipt Animation
    public void ShowCashReceipt()
    {
         // Uses the second receipt spot and the receipt1 animation when the level is above 6 and
         // either three or more machines are unlocked or the POSTutorial key reads 0, or whenever
         // the daily bonus is active. Otherwise it uses the first spot and receipt2.
         Transform recceiptPosition = cashReceiptPos1;
         if (GameManager.Instance.GetCurrentLevel() > 6 || DailyBonusHandler.Instance.GetDailyBonusStatus() == (int)DailyBonusHandler.DailyBonusState.Activated)
        {
             if(GameManager.Instance.GetUnlockedMachines() >= 3 ||PlayerPrefs.GetInt("POSTutorial") == 0 || DailyBonusHandler.Instance.GetDailyBonusStatus() == (int)DailyBonusHandler.DailyBonusState.Activated)
                recceiptPosition = cashReceiptPos2;
        }

        // The name ItemReceipt is what DestroyChilds looks for when it removes receipts.
        cashReceiptObj = (GameObject)Instantiate(pf_cashReceipt, recceiptPosition.position, Quaternion.identity);
        cashReceiptObj.name = "ItemReceipt";
        // Passing false keeps the local values, so the receipt's own position is applied relative
        // to the chosen spot.
        cashReceiptObj.transform.SetParent(recceiptPosition, false);

        // Repeats the test used for the spot, so that spot and animation always agree.
        if (GameManager.Instance.GetCurrentLevel() > 6 || DailyBonusHandler.Instance.GetDailyBonusStatus() == (int)DailyBonusHandler.DailyBonusState.Activated)
        {
            if (GameManager.Instance.GetUnlockedMachines() >= 3 || PlayerPrefs.GetInt("POSTutorial") == 0 || DailyBonusHandler.Instance.GetDailyBonusStatus() == (int)DailyBonusHandler.DailyBonusState.Activated)
                cashReceiptObj.GetComponent<Animation>().Play("anim_show_receipt1");
            else
                cashReceiptObj.GetComponent<Animation>().Play("anim_show_receipt2");
        }
        else
        {
            cashReceiptObj.GetComponent<Animation>().Play("anim_show_receipt2");
        }
        SoundsManager.Instance.PlaySound(SoundsManager.GameSounds.GenerateReceipt_SFX);

        // Drag components are added only after 1.2 s, so the receipt cannot be dragged while its
        // show animation plays.
        Invoke("AddReceiptComponents", 1.2f);

        

        // Points the hand from the receipt start marker to the cash receiver.
        ShowHelpToReturnCash1();
        if (isPaidByCard)
        {
            isPaidByCard = false;
        }
    }

    public void ShowHelpToReturnCash1()
    {
        Vector3 from = receiptReturnStartIndication.transform.position;
        Vector3 to = cashReceiverObj.transform.position;
        GamePlay.Instance.ShowHandIndicator(from, to);
    }
    
    //GET POINTER POSITION
    void GetPointerPosition()
    {
        double[] denominationValues = { 0.01, 0.05, 0.10, 0.20, 0.50, 1, 10, 20, 50, 100 };
        double[] selectedDenominations = new double[100];
        int i = 0;
        for (int k = 0; k < denominationValues.Length; k++)
        {
            if (denominationValues[k] == balance)
            {
                selectedDenominations[i] = denominationValues[k];
            }
            else
            {
                int intValue = int.Parse(denominationValues[k].ToString());
                double temp = balance - intValue;
                if (denominationValues[k] == intValue || denominationValues[k] == temp)
                {
                    selectedDenominations[i] = denominationValues[k];
                }
               
            }
            
        }
    }

    /// <summary>
    /// Each component is added only if it is missing, so repeated calls do not stack duplicates.
    /// The Rigidbody2D is kinematic with all motion frozen, so physics never moves the receipt.
    /// </summary>
    void AddReceiptComponents()
    {
        if (cashReceiptObj.GetComponent<Rigidbody2D>() == null)
        {
            cashReceiptObj.AddComponent<Rigidbody2D>();
            cashReceiptObj.GetComponent<Rigidbody2D>().isKinematic = true;
            cashReceiptObj.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezeAll;
        }

        if (cashReceiptObj.GetComponent<DragAndDrop>() == null)
            cashReceiptObj.AddComponent<DragAndDrop>();

        if (cashReceiptObj.GetComponent<IEventSystemItemDrag>() == null)
        {
            cashReceiptObj.AddComponent<IEventSystemItemDrag>();
            // When dropped, the receipt goes back to _cashReceiptTrans at speed 8.
            cashReceiptObj.GetComponent<IEventSystemItemDrag>().ReturnToOrigin = true;
            cashReceiptObj.GetComponent<IEventSystemItemDrag>().MoveBackSpeed = 8;
            cashReceiptObj.GetComponent<IEventSystemItemDrag>()._CustomStartPosition = _cashReceiptTrans;
        }
            
    }



    //Pres cash Button
    public void ShowCash()
    {

        // Plays a different customer gesture and dialog depending on whether the customer has a
        // card, then points at child index 6 of the object named Customer.
        if (CustomerController.Instance.GetCurrentCustomer().isCradAvailable)
        {
            CustomerController.Instance.UpdateCustomerGesture(10);
            SoundsManager.Instance.PlaySound(SoundsManager.GameSounds.HelpDialog_SFX);
            GamePlay.Instance.ShowDialog(8);
        }
        else
        {
            CustomerController.Instance.UpdateCustomerGesture(8);
            SoundsManager.Instance.PlaySound(SoundsManager.GameSounds.HelpDialog_SFX);
            GamePlay.Instance.ShowDialog(3);
        }
        
		GamePlay.Instance.ShowTapPointer(GameObject.Find("Customer").transform.GetChild(6).transform.position);
    }

    public void ShowDataWindow(Item _item)
    {
        // Fills in the name and price of the scanned item, then updates currentTotal and
        // allItemsPrice together.
        dataWindow.SetActive(true);
        dataWindow.transform.FindChild("ItemName").gameObject.transform.GetChild(0).GetComponent<Text>().text = _item.itemName;
        dataWindow.transform.FindChild("ItemPrice").gameObject.transform.GetChild(0).GetComponent<Text>().text = "$ " + _item.itemPrice;

        // Scanning an item flagged both to cancel and cancelled takes its price off, clears its
        // scanned and cancelled marks, hides the item and asks for payment.
        if (_item.shouldCancle && _item.isCancled)
        {
            currentTotal -= _item.itemPrice;
            _item.isCancled = false;
            CustomerController.Instance.wrongeItemCloud.SetActive(false);
            _item.isScanned = false;
            _item.isCancled = false;
            ItemController.Instance.gameObject.SetActive(false);
            dataWindow.transform.FindChild("TotalPrice").gameObject.transform.GetChild(0).GetComponent<Text>().text = "$ " + currentTotal;
            GameManager.Instance.allItemsPrice = currentTotal;
            ShowCash();
        }
        else
        {
            // Any other scan adds the price and shows the bag. Example: a 2.5 item on a 10 total
            // gives "$ 12.5".
            currentTotal += _item.itemPrice;
            dataWindow.transform.FindChild("TotalPrice").gameObject.transform.GetChild(0).GetComponent<Text>().text = "$ " + currentTotal;
            GameManager.Instance.allItemsPrice = currentTotal;
            ItemController.Instance.ShowBag(true);
        }

    }

    /// <summary>
    /// Unlike HideCashReceipt, this also empties the cash, coin and receipt containers and resets
    /// the receiver.
    /// </summary>
    public void HideCashReceived()
    {
        DestroyChilds();
        Destroy(cashReceiptObj);
    }

    public void HideCashReceipt()
    {
        Destroy(cashReceiptObj);
    }

    public void ResetDataWindow()
    {       
        // Blanks the window texts and zeroes currentTotal, the running scanned total.
        dataWindow.transform.FindChild("ItemName").gameObject.transform.GetChild(0).GetComponent<Text>().text = string.Empty;
        dataWindow.transform.FindChild("ItemPrice").gameObject.transform.GetChild(0).GetComponent<Text>().text = "$ 0";
        dataWindow.transform.FindChild("TotalPrice").gameObject.transform.GetChild(0).GetComponent<Text>().text = "$ 0";
        currentTotal = 0;
    }

    // Select Each POS Keyband buttons
    private void ProcessTransection(string enteredKey)
    {

        // On level 1 outside daily-bonus play, each key first goes through
        // UserManual.IsValidEntry. An unexpected key only plays the wrong-key sound and changes
        // nothing.
        if (GameManager.Instance.GetCurrentLevel() == 1 && DailyBonusHandler.Instance.GetDailyBonusStatus() == (int)DailyBonusHandler.DailyBonusState.DeActivate)
        {
            switch (enteredKey)
            {
                // Clear is never accepted in this branch; it only plays the wrong-key sound.
                case "Clear":
                    SoundsManager.Instance.PlaySound(SoundsManager.GameSounds.WrongTouchPad_SFX);
                    break;

                case "Total":
                    if (UserManual.Instance.IsValidEntry("Total"))
                    {
                        SoundsManager.Instance.PlaySound(SoundsManager.GameSounds.TouchPad_SFX);
                        UserManual.Instance.ShowNextTap(false);
                        // Total acts only in Total mode. isPaidByCard is tested first, then
                        // isCashReceived, then isMinusPressed, so card payment takes priority.
                        if (CashManagerStatesEnum == CashManagerStates.Total)
                        {
                            if (isPaidByCard)
                            {
                                SaveItemData();
                                // Card path: the keyed amount must equal the whole item total, and
                                // then the receipt appears at once with no drawer step.
                                if (ValidateEntry(currentTotal, GameManager.Instance.allItemsPrice))
                                {
                                    ShowCashReceipt();
                                    totalPriceText.text = "Total = 0";
                                    ClearData();
                                    CashManagerStatesEnum = CashManagerStates.None;
                                }
                                else
                                {
                                    incorrectPriceText.text = "Incorrect Amount!";
                                }
                            }
                            else if (isCashReceived)
                            {


                                SaveItemData();
                                // Cash path: the keyed amount must equal the notes received. A
                                // match computes the change and moves to OpenDrawer mode.
                                if (ValidateEntry(currentTotal, receivedNotes))
                                {
                                    GameObject.Find("TotalReceivedCash").gameObject.SetActive(false);
                                    GamePlay.Instance.ShowTapPointer(GameObject.Find("DrawerButton1").transform.position);
                                    CalculateTotal();
                                    CashManagerStatesEnum = CashManagerStates.OpenDrawer;

                                    int unlockedMachines = 1;
                                    // The sprite shows 3 machines only when the daily bonus is
                                    // active, or when three or more machines are unlocked on a
                                    // level above 6. Otherwise it shows 1. The loaded path is then
                                    // ms_m3-open or ms_m1-open.
                                    if (DailyBonusHandler.Instance.GetDailyBonusStatus() == (int)DailyBonusHandler.DailyBonusState.Activated || (GameManager.Instance.GetUnlockedMachines() >= 3 && GameManager.Instance.GetCurrentLevel() > 6))
                                    {
                                        unlockedMachines = 3;
                                        GamePlay.Instance._machineBarAnimation.SetActive(false);
                                    }
                                    
                                    Sprite newSprite = (Sprite)Resources.Load("2D/LevelSelection/ms_m" + unlockedMachines + "-open", typeof(Sprite));
                                    GetComponent<Image>().overrideSprite = newSprite;
                                    GetComponent<Image>().SetNativeSize();
                                }
                                else
                                {
                                    incorrectPriceText.text = "Incorrect amount!";
                                }
                            }
                            else if (isMinusPressed)
                            {
                                SaveItemData();
                                // The keyed value is compared with the item price multiplied by
                                // -1. On a match it is taken off allItemsPrice and payment is
                                // requested.
                                if (ValidateEntry(currentTotal, -1 * ItemController.Instance.itemPrice))
                                {
                                    
                                    isMinusPressed = false;
                                    minus.SetActive(false);
                                    GameManager.Instance.allItemsPrice -= currentTotal;
                                    totalPriceText.text = "Total = " + GameManager.Instance.allItemsPrice;

                                    ClearData();
                                    CustomerController.Instance.wrongeItemCloud.SetActive(false);
                                    ShowCash();
                                    CashManagerStatesEnum = CashManagerStates.ReceiveCash;
                                    ItemController.Instance.gameObject.SetActive(false);
                                    CashManagerStatesEnum = CashManagerStates.None;

                                }
                                else
                                {
                                    incorrectPriceText.text = "Incorrect price!";
                                }
                            }
                            else
                            {
                                // Total with no card, cash or minus pending asks for payment
                                // through ShowCash, and the mode ends as None.
                                ShowCash();
                                CashManagerStatesEnum = CashManagerStates.ReceiveCash;
                                CashManagerStatesEnum = CashManagerStates.None;
                            }
                        }
                    }
                    else
                    {
                        SoundsManager.Instance.PlaySound(SoundsManager.GameSounds.WrongTouchPad_SFX);
                    }
                    break;

                case "CashReceived":

                    // Accepted only in ReceiveCash mode. It stops the button animation, shows the
                    // total dialog after 0.35 s and moves to Total mode with isCashReceived set.
                    if (UserManual.Instance.IsValidEntry("CashReceived"))
                    {
                        SoundsManager.Instance.PlaySound(SoundsManager.GameSounds.TouchPad_SFX);
                        UserManual.Instance.ShowNextTap(true);
                        if (CashManagerStatesEnum == CashManagerStates.ReceiveCash)
                        {
                            ActivateCashReceiveAnimation(false);
                            GamePlay.Instance.HideDialog();
                            Invoke("ShowTotalDialog", 0.35f);
                            CashManagerStatesEnum = CashManagerStates.None;
                            isCashReceived = true;
                            CashManagerStatesEnum = CashManagerStates.Total;
                        }
                    }
                    else
                    {
                        SoundsManager.Instance.PlaySound(SoundsManager.GameSounds.WrongTouchPad_SFX);
                    }
                    break;

                case "Plus":
                    if (UserManual.Instance.IsValidEntry("Plus"))
                    {
                        SoundsManager.Instance.PlaySound(SoundsManager.GameSounds.TouchPad_SFX);
                        UserManual.Instance.ShowNextTap(false);
                        if (CashManagerStatesEnum == CashManagerStates.Add)
                        {
                            GamePlay.Instance.HideDialog();
                            SaveItemData();
                            // The keyed price must match the current item's price. On a match it
                            // is added to allItemsPrice and the item is made draggable into the
                            // bag.
                            if (ValidateEntry(currentTotal, ItemController.Instance.itemPrice))
                            {
                                
                                ClearData();
                                ItemController.Instance.bag.GetComponent<Animator>().enabled = true;
                                // The collider and DragAndDrop are added only once per item, so a
                                // second match does not duplicate them.
                                if (GameObject.Find("Item").GetComponent<BoxCollider2D>() == null)
                                {
                                    GameObject.Find("Item").gameObject.AddComponent<BoxCollider2D>();
                                    GameObject.Find("Item").gameObject.AddComponent<DragAndDrop>();
                                }
                                ItemController.Instance.StopAnimation();
                                GameManager.Instance.allItemsPrice += currentTotal;
                                totalPriceText.text = "Total = " + GameManager.Instance.allItemsPrice;
                                DragItemHandler.dragStatueEnum = DragItemHandler.DragStatue.Dragible;
                                currentTotal = 0;
                            }
                            else if (currentTotal != 0)
                            {
                                incorrectPriceText.text = "Incorrect price!";
                            }
                        }
                    }
                    else
                    {
                        SoundsManager.Instance.PlaySound(SoundsManager.GameSounds.WrongTouchPad_SFX);
                    }
                    break;

                case "Minus":
                    if (UserManual.Instance.IsValidEntry("Minus"))
                    {
                        SoundsManager.Instance.PlaySound(SoundsManager.GameSounds.TouchPad_SFX);
                        UserManual.Instance.ShowNextTap(true);
                        // Minus switches to Total mode with the minus sign shown, so the next
                        // Total checks a subtraction.
                        if (CashManagerStatesEnum == CashManagerStates.Subtract)
                        {
                            CashManagerStatesEnum = CashManagerStates.Total;
                            minus.SetActive(true);
                            isMinusPressed = true;
                            isCashReceived = false;
                        }
                    }
                    else
                    {
                        SoundsManager.Instance.PlaySound(SoundsManager.GameSounds.WrongTouchPad_SFX);
                    }
                    break;

                case "Point":
                    if (UserManual.Instance.IsValidEntry("Point"))
                    {
                        SoundsManager.Instance.PlaySound(SoundsManager.GameSounds.TouchPad_SFX);
                        UserManual.Instance.ShowNextTap(true);
                        dot.SetActive(true);
                        isPointPressed = true;
                    }
                    else
                    {
                        SoundsManager.Instance.PlaySound(SoundsManager.GameSounds.WrongTouchPad_SFX);
                    }
                    break;
                default:
                    GamePlay.Instance.HidePointer();
                    if (UserManual.Instance.IsValidEntry(enteredKey))
                    {
                        SoundsManager.Instance.PlaySound(SoundsManager.GameSounds.TouchPad_SFX);
                        UserManual.Instance.ShowNextTap(true);
                        if (isPointPressed)
                        {
                            // Each part takes at most three characters; further digits are
                            // accepted by the tutorial but dropped.
                            if (imaginaryValueText.text.Length < 3)
                            {
                                imaginaryValues.Add(enteredKey);
                                imaginaryValueText.text += enteredKey;
                            }
                            
                        }
                        else
                        {
                            if (realValueText.text.Length < 3)
                            {
                                realValues.Add(enteredKey);
                                realValueText.text += enteredKey;
                            }
                            
                        }
                    }
                    else
                    {
                        SoundsManager.Instance.PlaySound(SoundsManager.GameSounds.WrongTouchPad_SFX);
                    }
                    break;
            }
        }
        else
        {
            // Outside the tutorial, every key plays the touch sound before it is handled, even if
            // the current mode ignores it.
            SoundsManager.Instance.PlaySound(SoundsManager.GameSounds.TouchPad_SFX);
            switch (enteredKey)
            {
                case "Clear":
                    // Also hides any UserManual help shown for a wrong price.
                    ClearData();
                    UserManual.Instance.HideHelp();
                    break;

                case "Total":
                    if (CashManagerStatesEnum == CashManagerStates.Total)
                    {
                        if (isPaidByCard)
                        {
                            SaveItemData();
                            if (ValidateEntry(currentTotal, GameManager.Instance.allItemsPrice))
                            {
                                ShowCashReceipt();
                                totalPriceText.text = "Total = 0";
                                ClearData();
                                CashManagerStatesEnum = CashManagerStates.None;
                            }
                            else
                            {
                                incorrectPriceText.text = "Incorrect Amount!";
                            }
                        }
                        else if (isCashReceived)
                        {


                            SaveItemData();
                            if (ValidateEntry(currentTotal, receivedNotes))
                            {
                                GameObject.Find("TotalReceivedCash").gameObject.SetActive(false);
                                GamePlay.Instance.ShowTapPointer(GameObject.Find("DrawerButton1").transform.position);

                                CalculateTotal();
                                CashManagerStatesEnum = CashManagerStates.OpenDrawer;

                                int unlockedMachines = 1;
                                // Differs from the tutorial test: above level 6, the POSTutorial
                                // key reading 0 is also enough for the 3-machine sprite. This
                                // matches the test in ShowCashReceipt.
                                if (DailyBonusHandler.Instance.GetDailyBonusStatus() == (int)DailyBonusHandler.DailyBonusState.Activated || GameManager.Instance.GetCurrentLevel() > 6)
                                {
                                    if (GameManager.Instance.GetUnlockedMachines() >= 3 || PlayerPrefs.GetInt("POSTutorial") == 0 || DailyBonusHandler.Instance.GetDailyBonusStatus() == (int)DailyBonusHandler.DailyBonusState.Activated)
                                    {
                                        unlockedMachines = 3;
                                        GamePlay.Instance._machineBarAnimation.SetActive(false);
                                    }
                                    
                                }
                              
                                Sprite newSprite = (Sprite)Resources.Load("2D/LevelSelection/ms_m" + unlockedMachines + "-open", typeof(Sprite));
                                GetComponent<Image>().overrideSprite = newSprite;
                                GetComponent<Image>().SetNativeSize();
                            }
                            else
                            {
                                incorrectPriceText.text = "Incorrect amount!";

                            }
                        }
                        else if (isMinusPressed)
                        {
                            SaveItemData();
                            if (ValidateEntry(currentTotal, -1 * ItemController.Instance.itemPrice))
                            {
                                isMinusPressed = false;
                                minus.SetActive(false);
                                GameManager.Instance.allItemsPrice -= currentTotal;
                                totalPriceText.text = "Total = " + GameManager.Instance.allItemsPrice;

                                ClearData();
                                CustomerController.Instance.wrongeItemCloud.SetActive(false);
                                ShowCash();
                                CashManagerStatesEnum = CashManagerStates.ReceiveCash;
                                ItemController.Instance.gameObject.SetActive(false);
                                CashManagerStatesEnum = CashManagerStates.None;
                            }
                            else
                            {
                                incorrectPriceText.text = "Incorrect price!";
                            }
                        }
                        else
                        {
                            ShowCash();
                            CashManagerStatesEnum = CashManagerStates.ReceiveCash;
                            CashManagerStatesEnum = CashManagerStates.None;

                        }
                    }
                    break;

                case "CashReceived":

                    
                    if (CashManagerStatesEnum == CashManagerStates.ReceiveCash)
                    {
                        ActivateCashReceiveAnimation(false);
                        GamePlay.Instance.HideDialog();
                        Invoke("ShowTotalDialog", 0.35f);
                        CashManagerStatesEnum = CashManagerStates.None;
                        isCashReceived = true;
                        CashManagerStatesEnum = CashManagerStates.Total;
                    }
                    break;

                case "Plus":
                    if (CashManagerStatesEnum == CashManagerStates.Add)
                    {
                        GamePlay.Instance.HideDialog();
                        SaveItemData();
                        if (ValidateEntry(currentTotal, ItemController.Instance.itemPrice))
                        {
                            // Unlike the tutorial branch, a match here also sets the mode to None,
                            // so further Plus presses do nothing while it stays None.
                            CashManagerStatesEnum = CashManagerStates.None;
                            ClearData();
                            ItemController.Instance.bag.GetComponent<Animator>().enabled = true;
                            if (GameObject.Find("Item").GetComponent<BoxCollider2D>() == null)
                            {
                                GameObject.Find("Item").gameObject.AddComponent<BoxCollider2D>();
                                // The added collider is given a 150 by 150 size here; the tutorial
                                // branch keeps the default size.
                                GameObject.Find("Item").gameObject.GetComponent<BoxCollider2D>().size = new Vector2(150, 150);
                                GameObject.Find("Item").gameObject.AddComponent<DragAndDrop>();
                            }
                            ItemController.Instance.StopAnimation();
                            GameManager.Instance.allItemsPrice += currentTotal;
                            totalPriceText.text = "Total = " + GameManager.Instance.allItemsPrice;
                            DragItemHandler.dragStatueEnum = DragItemHandler.DragStatue.Dragible;
                            currentTotal = 0;
                        }
                        else
                        {
                            incorrectPriceText.text = "Incorrect price!";
                            // A wrong price, zero included, also prompts the player toward the
                            // Clear key.
                            UserManual.Instance.AnimateAtPoint("Clear");
                            
                        }
                    }
                    break;

                case "Minus":
                    if (CashManagerStatesEnum == CashManagerStates.Subtract)
                    {
                        CashManagerStatesEnum = CashManagerStates.Total;
                        minus.SetActive(true);
                        isMinusPressed = true;
                        isCashReceived = false;
                    }
                    break;

                case "Point":
                    // Pressing Point again keeps it set, and fraction digits keep appending up to
                    // the three-character limit.
                    dot.SetActive(true);
                    isPointPressed = true;
                    break;
                default:
                    GamePlay.Instance.HidePointer();
                    // Fraction digits are used only if Point was pressed; otherwise digits extend
                    // the integer part, up to three characters each.
                    if (isPointPressed)
                    {
                        if (imaginaryValueText.text.Length < 3)
                        {
                            imaginaryValues.Add(enteredKey);
                            imaginaryValueText.text += enteredKey;
                        }
                        
                    }
                    else
                    {
                        if (realValueText.text.Length < 3)
                        {
                            realValues.Add(enteredKey);
                            realValueText.text += enteredKey;
                        }
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// Disabling and re-enabling the button object, then setting its scale back to 1, removes
    /// whatever scale the animation left when it was stopped.
    /// </summary>
    public void ActivateCashReceiveAnimation(bool shouldActivate)
    {
        cashReceiveBtn.GetComponent<Animator>().enabled = shouldActivate;
        cashReceiveBtn.gameObject.SetActive(false);
        cashReceiveBtn.gameObject.SetActive(true);
        cashReceiveBtn.transform.localScale = new Vector3(1, 1, 1);
    }

    /// <summary>
    /// Called only through Invoke from the CashReceived key, 0.35 s after the previous dialog is
    /// hidden.
    /// </summary>
    void ShowTotalDialog()
    {
        SoundsManager.Instance.PlaySound(SoundsManager.GameSounds.HelpDialog_SFX);
        GamePlay.Instance.ShowDialog(9);
    }


    /// <summary>
    /// Each call points the hand at the next note of the change breakdown. Example: change 37.5
    /// gives 20, 10, seven 1s and 0.5, which takes ten calls. The eleventh call resets the counter
    /// and hides the pointer. A change of 0 yields an empty list, so the first call just hides the
    /// pointer.
    /// </summary>
    public void ShowHelpToReturnCash()
    {
        if (cashReturnHelpCounter < GetPointerPositionAt().Length)
        {
            double currentDenomination = 0;
            currentDenomination = GetPointerPositionAt()[cashReturnHelpCounter];
            string selectedItem = string.Empty;
            // Notes of 1 or more map to objects named Dollar- plus the value, such as Dollar-20.
            // Any fraction below 1 points at Cent-50, whatever its size.
            if (currentDenomination >= 1)
            {
                selectedItem = "Dollar-" + currentDenomination;
            }
            else
            {
                selectedItem = "Cent-50";
            }

            Vector3 from = GameObject.Find(selectedItem).transform.position;
            Vector3 to = cashReceiverObj.transform.position;
            GamePlay.Instance.ShowHandIndicator(from, to);
            cashReturnHelpCounter++;
        }
        else
        {
            cashReturnHelpCounter = 0;
            GamePlay.Instance.HidePointer();
        }
    }

    /// <summary>
    /// Breaks balance into notes greedily from 100 down to 1 and puts any fraction under 1 last.
    /// The breakdown is rebuilt on every call from the current balance.
    /// </summary>
    double[] GetPointerPositionAt()
    {
        balanceToReturn = balance;
        double[] selectedDenominations = new double[] { 100, 50, 20, 10, 1 };
        double[] usedDenominations = new double[50];
        int i = 0;
        for (int k = 0; k < selectedDenominations.Length; k++)
        {
            if (selectedDenominations[k] <= balanceToReturn)
            {
                usedDenominations[i] = selectedDenominations[k];
                balanceToReturn -= selectedDenominations[k];
                i++;
                // Stepping k back tries the same note again, so a note can be used several times,
                // for example 1 seven times for 37.5.
                k--;
            }

        }

        // What is left below 1 goes in the final slot, so after compaction it comes after every
        // note.
        if (balanceToReturn > 0)
        {
            usedDenominations[usedDenominations.Length - 1] = balanceToReturn;
        }


        // Zero entries mark unused slots. Counting the non-zero ones sizes the result, and the
        // second loop copies them in order.
        int count = 0;
        for (int j = 0; j < usedDenominations.Length; j++)
        {
            if (usedDenominations[j] != 0)
            {
                count = count + 1;
            }
        }

        double[] finalDenominations = new double[count];
        int tempVal = 0;
        for (int k = 0; k < usedDenominations.Length; k++)
        {
            if (usedDenominations[k] != 0)
            {
                finalDenominations[tempVal] = usedDenominations[k];
                tempVal = tempVal + 1;
            }
        }

        return finalDenominations;
    }
    /// <summary>
    /// Child counts are read before the loops. Destroy takes effect only at the end of the frame,
    /// so GetChild(i) still finds every original child while the loop runs.
    /// </summary>
    public void DestroyChilds()
    {
        int cashCount = _cashContainer.transform.childCount;
        int coinsCount = _coinsContainer.transform.childCount;

        for (int i = 0; i < cashCount; i++)
        {
            GameObject child = _cashContainer.transform.GetChild(i).gameObject;
            Destroy(child);
        }

        for (int i = 0; i < coinsCount; i++)
        {
            GameObject child = _coinsContainer.transform.GetChild(i).gameObject;
            Destroy(child);
        }

        // childCount is read again on each pass, because SetParent removes a child from the
        // container at once.
        if (_receiptContainer.transform.childCount > 0)
        {
            for (int i = 0; i < _receiptContainer.transform.childCount; i++)
            {
                GameObject child = _receiptContainer.transform.GetChild(i).gameObject;
                if (child.name.Contains("ItemReceipt"))
                {
                    Destroy(child);
                }
                else
                {
                    // The sibling index comes from the name length: a six-character name gives 6 -
                    // 1 = 5, then 5 - 1 = 4.
                    string cashNum = (child.name.Length - 1).ToString();
                    int siblingValue = int.Parse(cashNum) - 1;
                    child.transform.SetParent(_customerCash.transform);
                    child.transform.SetSiblingIndex(siblingValue);
                    // The child has left the container, so the next one now stands at index i.
                    i--;
                }

                
            }
        }

        // The receiver is hidden and put back where Start found it, ready for the next payment.
        cashReceiverObj.SetActive(false);
        cashReceiverObj.transform.position = cashReceiverObjStartPosition;
    }

    /// <summary>
    /// Toggles dragging of the cash receiver and restarts the change hints from the first note.
    /// </summary>
    public void UpdateDragStatusCashReceiver(bool status)
    {
        cashReceiverObj.GetComponent<DragAndDrop>().isItemDragible = status;
        cashReturnHelpCounter = 0;
    }
    /// <summary>
    /// Keypad modes held in CashManagerStatesEnum. The numeric values start at 100.
    /// </summary>
    public enum CashManagerStates
    {
        Clear = 100,
        Total = 101,
        ReceiveCash = 102,
        Subtract = 103,
        Add = 104,
        OpenDrawer = 105,
        None = 106
    }

    public void clearPOS()
    {
    }
}
