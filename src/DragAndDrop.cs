/*
 * A UI drag handler whose real work happens in 2D trigger contacts. OnBeginDrag records the
 * dragged object, its start position and parent, and whether it is one of the customer cash
 * denominations. OnTriggerEnter2D picks a game step by the names of the two colliding objects.
 * When CashManager.shouldBalanceReturn is set, it handles change dropped on the cash receiver.
 * Otherwise it handles paid notes, receipts, items into the bag, the bag into the trolley, the
 * card into the machine, and scanning. Most branches disable or destroy their own drag components
 * so an object is used once, and the static itemBeingDragged is shared by all instances.
 */
using UnityEngine;
using System.Globalization;
using System.Linq;
using System;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class DragAndDrop : MonoBehaviour, IDragHandler, IEndDragHandler, IBeginDragHandler {

    /// <summary>
    /// Static and shared; trigger handlers read it, so it must point at the object that was last
    /// picked up or dropped.
    /// </summary>
    public static GameObject itemBeingDragged;
    Vector3 startPosition;
    Transform startParent;

    public int itemId;

    private GameObject objectBeingDragged;
    private Transform startTranslate;
    private Transform endTranslate;
    private bool isCashReceiptGenerated = false ;
    private bool isItemReceiptGenerated = false ;
    private GameObject selectedDenominationFromGrid;
    public bool isItemDragible = true; 
    private bool isReceiveCashDenomination = false;
    private bool isItemCancled =true ;

	void OnEnable () 
    {
        	
	}

    #region IBeginDragHandler implementation

    /// <summary>
    /// Unity's event system delivers begin and end drag only to objects that also implement
    /// IDragHandler, hence the empty OnDrag below.
    /// </summary>
    public void OnBeginDrag(PointerEventData eventData)
    {
        if (isItemDragible)
        {
                GamePlay.Instance.StopPointer();
                GamePlay.Instance.HidePointer();
                GamePlay.Instance.StopReturnCashPointer();

            if (gameObject.GetComponent<Animator>() != null)
            {
                gameObject.GetComponent<Animator>().enabled = false;
            }


            // Only the ten objects named Denom1 to Denom10 may later drop onto a matching
            // "Dollar-" slot in the else branch of OnTriggerEnter2D.
            if (transform.name == "Denom1" || transform.name == "Denom2" || transform.name == "Denom3" || transform.name == "Denom4" || transform.name == "Denom5" || transform.name == "Denom6" || transform.name == "Denom7" || transform.name == "Denom8" || transform.name == "Denom9" || transform.name == "Denom10")
            {
                isReceiveCashDenomination = true;
            }
            else
            {
                isReceiveCashDenomination = false;
            }

            itemBeingDragged = gameObject;
            // ItemDropped later sends the grid entry back to this start position.
            startPosition = transform.position;
            startParent = transform.parent;
        }

    }

    #endregion

    #region IDragHandler implementation

    public void OnDrag(PointerEventData eventData)
    {
    }

    #endregion

    #region IEndDragHandler implementation

    /// <summary>
    /// Clearing here stops a denomination that was released elsewhere from matching a slot on a
    /// later contact.
    /// </summary>
    public void OnEndDrag(PointerEventData eventData)
    {
        isReceiveCashDenomination = false;
    }

    #endregion
  
    void OnTriggerEnter2D(Collider2D other)
    {
        if (CashManager.Instance.shouldBalanceReturn)
        {
            string itemName = gameObject.name;
            string parentName = gameObject.transform.parent.name;

            if (other.gameObject.name == "CashReceiver(Clone)")
            {
                // Accepts a "Dollar-" named object only under a parent whose name contains
                // "Dollar", and likewise for "Cent-"; this guarantees the '-' that
                // AddNoteDenomination splits on.
                if ((itemName.Contains("Dollar-") && parentName.Contains("Dollar")) || (itemName.Contains("Cent-") && parentName.Contains("Cent")))
                {
                    // The tag holds the money value and is parsed with the invariant culture, so a
                    // tag like "0.25" reads as 0.25 on any locale.
                    double charge = double.Parse(itemBeingDragged.transform.tag, CultureInfo.InvariantCulture);
                    if (CashManager.Instance.BalanceChecker(charge)) { 
                    // Tutorial path for level 1 while the daily bonus is deactivated: the first
                    // accepted drop sets isTutorialCashAdded and points the hand at the next coin;
                    // later drops point at the cash receiver again.
                    if (GameManager.Instance.GetCurrentLevel() == 1 && DailyBonusHandler.Instance.GetDailyBonusStatus() == (int)DailyBonusHandler.DailyBonusState.DeActivate)
                    {
                        if (CashManager.Instance.isTutorialCashAdded)
                        {
                            GamePlay.Instance.ShowHandIndicator("Cent-50", "CashReceiver(Clone)");
                        }
                        else
                        {
                            CashManager.Instance.isTutorialCashAdded = true;
                            GamePlay.Instance.ShowHandIndicator("Dollar-1", "CashReceiver(Clone)");
                            DrawerHandler.Instance.ActivateNote("Cent50");
                        }


                    }
                    else
                    {

                        CashManager.Instance.ShowHelpToReturnCash();
                        GamePlayHeader.Instance.shouldAllowAutoCollect = false;
                    }
                   
                    GamePlay.Instance.HideDialog();

                    isItemDragible = false;

                    itemBeingDragged = gameObject;
                    Destroy(itemBeingDragged.GetComponent<Rigidbody2D>());
                    // A value of 1 or more goes to CashContainer with the drawer sound; below 1,
                    // such as 0.5, it goes to CoinsContainer.
                    if (double.Parse(gameObject.tag, CultureInfo.InvariantCulture) >= 1)
                    {
                        transform.SetParent(GameObject.Find("CashContainer").transform);
                        SoundsManager.Instance.PlaySound(SoundsManager.GameSounds.CashIntoDrawer_SFX);
                    }
                    else{
                        transform.SetParent(GameObject.Find("CoinsContainer").transform);
                        SoundsManager.Instance.PlaySound(SoundsManager.GameSounds.CashReturnCustomer_SFX);


                    }
                    transform.GetComponent<Image>().raycastTarget = false;

                    // The drag and physics components are removed so the returned money can
                    // neither be picked up again nor trigger another contact.
                    Destroy(transform.GetComponent<IEventSystemItemDrag>());
                    Destroy(transform.GetComponent<DragAndDrop>());
                    Destroy(transform.GetComponent<BoxCollider2D>());
                    Destroy(transform.GetComponent<Rigidbody2D>());

                    iTween.MoveTo(gameObject, other.transform.position, 0.5f);
                    AddNoteDenomination();
                    }
                }
            }
        }
        else
        {
            // A paid note matches only the slot named "Dollar-" plus its tag, so tag "10" needs
            // slot "Dollar-10".
            if (isReceiveCashDenomination && other.gameObject.name == "Dollar-" + transform.tag)
            {

                if (isItemDragible)
                {
                    itemBeingDragged = gameObject;
                    // When the tween ends, iTween calls ItemDropped on this object.
                    iTween.MoveTo(itemBeingDragged, iTween.Hash("x", other.transform.position.x, "y", other.transform.position.y, "onComplete", "ItemDropped", "oncompletetarget", gameObject));
                    SoundsManager.Instance.PlaySound(SoundsManager.GameSounds.CashIntoDrawer_SFX);

                }
                // Dragging stays off until ItemDropped turns it back on, so the note cannot
                // trigger again mid-tween.
                isItemDragible = false;
            }
            if (other.gameObject.name == "CashReceiver(Clone)" && transform.name == "ItemReceipt")
            {
                isItemDragible = false;
                Destroy(itemBeingDragged.GetComponent<Rigidbody2D>());
                Destroy(itemBeingDragged.GetComponent<DragAndDrop>());
                Destroy(itemBeingDragged.GetComponent<IEventSystemItemDrag>());
                // Lets the cash receiver be dragged next; its drop on the customer is handled
                // further down.
                other.GetComponent<IEventSystemItemDrag>().enabled = true;
                transform.SetParent(GameObject.Find("ReceiptContainer").transform);
                transform.GetComponent<Image>().raycastTarget = false;
                transform.GetComponent<IEventSystemItemDrag>().ReturnToOrigin = false;

                iTween.MoveTo(gameObject, other.transform.position, 0.5f);
                CashManager.Instance.ReturnBalance();
                CashDenomination.Instance.HideCashDenimination();
                // Required by the customer branch below before the cash receiver counts as
                // delivered.
                CashManager.Instance.isBalanceReceived = true;

            }

            if (other.gameObject.name == "Bag" && transform.name == "Item")
            {
                // Both flags are reset before the item is hidden in the bag.
                transform.GetComponent<ItemController>().item.isScanned = false;
                transform.GetComponent<ItemController>().item.isCancled = false;
                ParticlesHandler.Instance.PlayItemInBagParticles();
                transform.gameObject.SetActive(false);
                GamePlay.Instance.HidePointer();
                ShowItemBag();

            }
            // Needs isBalanceReceived, set only when the item receipt reached the cash receiver;
            // the return skips the remaining name checks.
            if (other.gameObject.name == "Customer" && transform.name == "CashReceiver(Clone)" && CashManager.Instance.isBalanceReceived)
            {
                SoundsManager.Instance.PlaySound(SoundsManager.GameSounds.CashReturnCustomer_SFX);
                BagHandler.Instance.shouldShowPointer = false;
                ShowEnclosedBag();
                CashManager.Instance.ResetDataWindow();
                return;
            }


            // Loading the bag into the trolley ends the customer: patience stops, auto-complete
            // waits for the next customer's item, the trolley sprite changes and the customer
            // leaves after 2 seconds.
            if (other.gameObject.name == "Trolly" && transform.name == "Bag")
            {
                CustomerController.Instance.CancelPatenceBarInvoke();
                GamePlayHeader.Instance.shouldAllowAutoComplete = false;
                SoundsManager.Instance.PlaySound(SoundsManager.GameSounds.BagInTrolly_SFX);
                GamePlay.Instance.HidePointer();
                isItemDragible = false;
                CashManager.Instance.isTransectionDone = false;
                transform.gameObject.GetComponent<Animator>().enabled = true;
                transform.gameObject.SetActive(false);
                ParticlesHandler.Instance.PlayBagInTrollyParticles();
                // Loaded by Resources path each time; the trolley gets a fixed size after
                // SetNativeSize.
                Sprite trollySpriteFilled = (Sprite)Resources.Load("2D/GamePlay/gp_items/gp_trolley_filled", typeof(Sprite));
                ItemController.Instance.trolly.GetComponent<Image>().overrideSprite = trollySpriteFilled;
                ItemController.Instance.trolly.GetComponent<Image>().SetNativeSize();
                ItemController.Instance.trolly.GetComponent<RectTransform>().sizeDelta = new Vector2(459.0f, 267.0f);
                // Taking the trolley's animator and collider off stops it from reacting to further
                // drops.
                Destroy(other.gameObject.GetComponent<Animator>());
                Destroy(other.gameObject.GetComponent<BoxCollider2D>());
                itemBeingDragged = gameObject;
                AnimateObject();
            }
            if (other.gameObject.name == "CreditCardMachine" && transform.name == "CreditCard")
            {
                isItemDragible = false;
                itemBeingDragged = gameObject;
                Vector3 cardControllerTarget = GameObject.Find("CreditCardTarget").transform.position;

                // With no oncompletetarget, iTween sends AnimateCreditCard to the tweened object,
                // which is this one.
                iTween.MoveTo(itemBeingDragged, iTween.Hash("x", cardControllerTarget.x, "y", cardControllerTarget.y, "onComplete", "AnimateCreditCard"));
            }

            if (other.gameObject.name == "CardContainer" && transform.name == "CardReceipt")
            {
                isItemDragible = false;
                GameObject receiptContainer = GameObject.Find("CardReceiptCont");
                GameObject cardContainer = GameObject.Find("CardCont");
                GameObject receiptCardObj = GameObject.Find("CreditCard");
                transform.SetParent(receiptContainer.transform);
                // The card keeps its local transform values when moved into CardCont, because
                // worldPositionStays is false.
                receiptCardObj.transform.SetParent(cardContainer.transform, false);
                transform.position = GameObject.Find("CardReceiptContPos").transform.position;
               
                Destroy(receiptCardObj.GetComponent<DragAndDrop>());
                Destroy(receiptCardObj.GetComponent<IEventSystemItemDrag>());
                Destroy(receiptCardObj.GetComponent<BoxCollider2D>());
                Destroy(transform.GetComponent<DragAndDrop>());
                Destroy(transform.GetComponent<BoxCollider2D>());
                Destroy(transform.GetComponent<Rigidbody2D>());
                Destroy(transform.GetComponent<IEventSystemItemDrag>());


                // Guards against this instance calling ShowCashReceipt twice.
                if (!isCashReceiptGenerated)
                {
                    isCashReceiptGenerated = true;
                    CashManager.Instance.ShowCashReceipt();
                }
                gameObject.GetComponent<Image>().raycastTarget = false;
            }

            if (other.gameObject.name == "CardContainer" && transform.name == "ItemReceipt")
            {
                transform.GetComponent<IEventSystemItemDrag>().ReturnToOrigin = false;

                Destroy(transform.GetComponent<DragAndDrop>());
                Destroy(transform.GetComponent<IEventSystemItemDrag>());
                Destroy(transform.GetComponent<BoxCollider2D>());

                transform.SetParent(GameObject.Find("ItemReceiptCont").transform);

                transform.position = GameObject.Find("RecieptPos").transform.position;



                Vector3 cardContainer = other.transform.position;
                Vector3 target = GameObject.Find("Customer").transform.position;

                GamePlay.Instance.ShowHandIndicator(cardContainer, target);

                isCashReceiptGenerated = false;
                isItemReceiptGenerated = true;
                // The CardContainer becomes draggable only once both CardCont and CardReceiptCont
                // hold children.
                if (isItemReceiptGenerated && GameObject.Find("CardCont").transform.childCount > 0 && GameObject.Find("CardReceiptCont").transform.childCount > 0 && GameObject.Find("CardReceiptCont").transform.childCount > 0)
                {
                    isItemReceiptGenerated = false;
                    
                    // Checking for an existing Rigidbody2D keeps the drag components from being
                    // added twice; the frozen kinematic body lets the container trigger contacts
                    // without being moved by physics.
                    if (other.gameObject.GetComponent<Rigidbody2D>() == null)
                    {
                        other.gameObject.AddComponent<Rigidbody2D>();
                        other.gameObject.GetComponent<Rigidbody2D>().isKinematic = true;
                        other.gameObject.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezeAll;
                        other.gameObject.AddComponent<DragAndDrop>();
                        other.gameObject.AddComponent<IEventSystemItemDrag>();
                        other.gameObject.GetComponent<IEventSystemItemDrag>().ReturnToOrigin = true;
                        other.gameObject.GetComponent<IEventSystemItemDrag>().MoveBackSpeed = 8.0f;

                    }

                }
                gameObject.GetComponent<Image>().raycastTarget = false;
            }
            // The card flow ends here; ShowEnclosedBag destroys the CardContainer.
            if (other.gameObject.name == "Customer" && transform.name == "CardContainer")
            {
                SoundsManager.Instance.PlaySound(SoundsManager.GameSounds.CashIntoDrawer_SFX);
                ShowEnclosedBag();
            }

            // An item is scanned only while no item is marked as scanned in ItemController.
            if(other.gameObject.name=="ItemScanner" && transform.name=="Item" && !ItemController.Instance.isItemScanned)
            {
                ScaneItem() ;
            }
        }



    }

    #region iTween Callback_Methods

    /// <summary>
    /// iTween callback, found by name; renaming it silently stops the callback.
    /// </summary>
    void ItemDropped()
    {

        GetComponent<Image>().enabled = false;
      
         transform.GetChild(0).GetComponent<Text>().enabled = false;
        isReceiveCashDenomination = false;

        // The denomination grid is indexed by this object's sibling index, so grid order must
        // match the children's order; time 0 moves the entry back at once.
        iTween.MoveTo(CustomerCashHandler.Instance.denominationGrid[transform.GetSiblingIndex()], startPosition, 0.0f);
        isItemDragible = true;

        CustomerCashHandler.Instance.RemainingNotesCount();
    }

    void AnimateObject()
    {
        GamePlay.Instance.HidePointer();
        CashManager.Instance.ResetCalculator();
        CashManager.Instance.HideCalculator();
        // Invoke finds the method by its name string, so HideCurrentCustomer must keep that name.
        Invoke("HideCurrentCustomer", 2.0f);
     
    }

    void HideCurrentCustomer()
    {
        GameManager.Instance.HideCustomer();
    }

    void AddNoteDenomination()
    {
        Transform Denominator = transform;
        string ID = Denominator.name;
        string[] holdr = ID.Split('-');
        // Uses the text after the first '-', so "Dollar-5" gives 5; int.Parse throws if that part
        // is not a whole number.
        int childNum = int.Parse(holdr[1]);
        CashDenomination.Instance.AddDenomination(Denominator.name, childNum);

    }

    void AnimateCreditCard()
    {
        itemBeingDragged.GetComponent<Animator>().enabled = true;
    }
    #endregion

    void ShowEnclosedBag()
    {

        isItemDragible = false;
        // Reset so the next customer must deliver a new balance before the receiver counts again.
        CashManager.Instance.isBalanceReceived = false;
        if (transform.name == "CardContainer")
        {
            Destroy(transform.gameObject);
        }
        CashManager.Instance.DestroyChilds();
     
        ItemController.Instance.ShowEnclosedBag();
    }

    void ShowItemBag()
    {
      
        SoundsManager.Instance.PlaySound(SoundsManager.GameSounds.ItemInBag_SFX);
        GameObject bag = GameObject.Find("Bag");
        bag.GetComponent<Animator>().Play("anim_item_filling");
        
        // The 0.4 second delay lets the filling animation start before the bag and item are
        // hidden.
        Invoke("HideFilledBag", 0.4f);
    }

    void HideFilledBag()
    {
        ItemController.Instance.ShowBag(false);
        ItemController.Instance.HideItem();
    }

    void ScaneItem()
    {
        ItemController c = gameObject.GetComponent<ItemController>();
        // The item is in good state on its first scan, which marks it scanned, or when it was
        // scanned and then cancelled; that rescan turns off the cash update.
        bool isItemingoodState = false;
        if (c.item.isScanned == false)
        {
            c.item.isScanned = true;
            isItemingoodState = true;
        }
        if (c.item.isScanned == true && c.item.isCancled == true)
        {
            isItemingoodState = true;
            ItemController.Instance.shouldUpdateCash = false;
        }

        if (isItemingoodState)
        {
            ItemController.Instance.isItemScanned = true;
            CashManager.Instance.ShowDataWindow(c.item);
            ItemScanner.Instance.ShowScannerLight();
            SoundsManager.Instance.PlaySound(SoundsManager.GameSounds.ScanItem_SFX );
        }

    }
}
