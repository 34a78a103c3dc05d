// The checkout scene (GamePlay) and the restock screen (StockItems), built from what their scripts
// use. Objects are made in the order their scripts must start: the managers, the store, the
// checkout parts and the dialogs before GamePlay, whose Start loads the level, and the header after.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using static GamePlayer.Kit;

namespace GamePlayer
{
    public static partial class Scenes
    {
        /// <summary>
        /// Builds two screens entirely in code: StockItems, the restock screen, and GamePlay, the
        /// checkout lane with its store, till, card machine, shelves, customer and dialogs. Each
        /// screen method calls Managers, makes a Canvas, then creates named objects under it and
        /// fills the fields of the game's components with them; buttons are bound to those
        /// components' methods through lambdas passed to Btn or Key. Dlg, Prefabs, Timed, Stars and
        /// Shelf factor out shapes that repeat. Prefabs keeps one shared inactive root, reused on
        /// every call, that holds the templates (notes, receipts, card, card container, star).
        /// Shelf builds each shelf with per-level tables of thirty entries. Twenty names that cycle
        /// through five restock sprites: i = 7 gives 7 % 5 + 1 = 3, so "restock_item_3". The same
        /// array goes to PopulateItemForStocking and names the slot sprites, so slot i and names[i]
        /// always agree.
        /// </summary>
        static readonly string[] RestockNames = Enumerable.Range(0, 20).Select(i => "restock_item_" + (i % 5 + 1)).ToArray();

        /// <summary>
        /// Restock screen: one PopulateItemForStocking gets the loader, the names, the twenty shelf
        /// slots, the five-item panel, the Next button and the hand pointer, all created below.
        /// </summary>
        static void StockItems()
        {
            Managers();
            GameObject canvas = Obj("Canvas");
            PopulateItemForStocking p = Obj("PopulateItemForStocking", canvas).AddComponent<PopulateItemForStocking>();
            p._sceneLoaderObj = Loader(canvas);
            p.names = RestockNames;
            // The shelf slots (child 0 marks a slot waiting for stock) and the panel of five items.
            GameObject shelves = Obj("Shelves", canvas);
            // Sized to the twenty RestockNames; the array length, the loop bound and the Range(0,
            // 20) above must change together.
            p._Items = new GameObject[20];
            for (int i = 0; i < 20; i++)
            {
                GameObject slot = Obj("Slot" + (i + 1), shelves, true, 100 * i, 200);
                // The sprite carries only a name, the asset path plus the cycled restock name:
                // slot 6 gets ".../restock_item_2".
                slot.AddComponent<Image>().sprite = new Sprite { name = "2D/GamePlay/gp_restock/restock/" + RestockNames[i] };
                Trigger(slot);
                Obj("Empty", slot, false);
                p._Items[i] = slot;
            }
            p._ItemPanel = Dialog("ItemPanel", canvas, true);
            // The panel's Animator is added already disabled, unlike the hand pointer's below.
            p._ItemPanel.AddComponent<Animator>().enabled = false;
            for (int i = 1; i <= 5; i++)
            {
                GameObject item = Obj("StockItem" + i, p._ItemPanel, true, 100 * i, -200);
                item.AddComponent<Image>();
                item.AddComponent<Animation>();
                Trigger(item);
                // Each panel item gets both a TriggerOnDrag and, in the loop at the end, a
                // NewDragDrop.
                item.AddComponent<TriggerOnDrag>();
            }
            Btn("OpenBox", canvas, () => p.OnBtnClick());
            // Only the Next button's GameObject is kept on the component; its click calls
            // LoadGamePlay, while OpenBox calls OnBtnClick.
            p._NextButton = Btn("Next", canvas, () => p.LoadGamePlay()).gameObject;
            p.handpointer = Obj("HandPointer", canvas);
            p.handpointer.AddComponent<Animator>();
            // A dragged item follows the touch and slides back to its place unless a slot takes it.
            foreach (Transform item in p._ItemPanel.transform) item.gameObject.AddComponent<NewDragDrop>().handpointer = p.handpointer;
        }

        /// <summary>
        /// A thin alias for Btn whose handler receives the Button pressed, which is how a keypad
        /// handler such as CalculationMenu or CardMachineMenu learns which key was hit.
        /// </summary>
        static Button Key(string name, GameObject pad, Action<Button> handler) { return Btn(name, pad, handler); }

        /// <summary>
        /// The checkout screen. Most components are wired to each other here rather than finding
        /// one another: the item, bag and trolley are shared by ItemController, BagHandler and
        /// RestockItemTutorial, and the notes and customer objects are handed to CashManager.
        /// </summary>
        static void GamePlay()
        {
            GameManager gm = Managers();
            GameObject canvas = Obj("Canvas");
            SceneLoader loader = Loader(canvas);

            // The store after a level: items store (racks), coin store, machine background, item dialog.
            GameObject gameStore = Obj("GameStore", canvas);
            StoreDialog sd = Dialog("StoreDialog", gameStore, true).AddComponent<StoreDialog>();
            sd.requiredCashText = Txt("RequiredCash", sd.gameObject);
            sd.requiredGoldText = Txt("RequiredGold", sd.gameObject);
            sd.purchasedItem = Img("PurchasedItem", sd.gameObject);
            Btn("BuyItem", sd.gameObject, () => sd.PurchaseItemWithCash());
            sd.NotEnoughCoinsDialog = Dialog("NotEnoughCoinsDialog", canvas);
            Txt("NotEnoughText", sd.NotEnoughCoinsDialog, "Not enough cash or gold");
            Btn("ShowCoinStore", sd.NotEnoughCoinsDialog, () => sd.ShowCoinStore());
            sd.conratulationDialog = Dialog("StoreCongratulationDialog", canvas);
            CongratulationDialog cd = sd.conratulationDialog.AddComponent<CongratulationDialog>();
            cd._sceneLoaderObj = loader;
            cd.unlockedItemSprite = Img("UnlockedItem", sd.conratulationDialog);
            Txt("CongratulationText", sd.conratulationDialog, "Congratulations! Unlocked");
            Btn("Continue", sd.conratulationDialog, () => cd.CongratulationDialogMenu());

            // The GameStore component sits on its own object under the canvas, while the stores it
            // shows and hides live under GameStore.
            GameStore store = Obj("GameStoreManager", canvas).AddComponent<GameStore>();
            store._sceneLoaderObj = loader;
            store.machineSelectionBg = Obj("MachineSelectionBg", gameStore);
            store.itemsStore = Dialog("ItemsStore", gameStore);
            ItemsStore items = store.itemsStore.AddComponent<ItemsStore>();
            items.unlockedItemIndicator = Img("UnlockedItemIndicator", store.itemsStore);
            // One indicator per rack, created with false and tagged with the rack's name, in
            // Data.Racks order; the rack buttons on the next line and RacksHandler's storeRacks
            // further down follow that same order.
            items.storeItemIndicator = Data.Racks.Select(r => { GameObject i = Obj("Indicator-" + r, store.itemsStore, false); i.tag = r; return i; }).ToArray();
            // Each rack button is named after its rack and passes itself to ShelveMenuHandler.
            foreach (string r in Data.Racks) Btn(r, store.itemsStore, b => items.ShelveMenuHandler(b));
            Btn("StoreHome", store.itemsStore, () => store.NavigateToLevelSelection());
            store.coinsStore = Dialog("CoinsStore", gameStore);
            CoinsStore coins = store.coinsStore.AddComponent<CoinsStore>();
            coins.noCoinsAvailable = Txt("CoinStoreNoCoins", store.coinsStore, "Not enough gold").gameObject;
            coins.noInternetText = Txt("NoInternetText", store.coinsStore, "No video available. Check your internet connection");
            Btn("BuyCoins", store.coinsStore, () => coins.BuyCoins());
            Btn("BuyCoinsSpecialOffer", store.coinsStore, () => coins.BuyCoinsSpecialOffer());
            Btn("BuyCoinsPremiumOffer", store.coinsStore, () => coins.BuyCoinsPremimOffer());
            Btn("EarnCoins", store.coinsStore, () => coins.EarnCoins());
            Btn("HideCoinStore", store.coinsStore, () => coins.HideCoinStore());

            // The lane: the machine with the till (CashManager), the belt, the item, the bag, the trolley.
            GameObject machine = Obj("Machine", canvas, true, 0, -100);
            machine.AddComponent<Image>();
            CashManager cm = machine.AddComponent<CashManager>();
            // One handler for every till key, so CalculationMenu receives whichever Button was
            // pressed.
            Action<Button> till = b => cm.CalculationMenu(b);
            cm.calculator = Obj("Calculator", machine);
            // Keys "0" to "9", then Point, Plus, Minus, Clear and Total, then CashReceived:
            // sixteen buttons under Calculator. The key taps in the level 1 tutorial name these
            // buttons.
            for (int d = 0; d <= 9; d++) Key(d.ToString(), cm.calculator, till);
            foreach (string k in new[] { "Point", "Plus", "Minus", "Clear", "Total" }) Key(k, cm.calculator, till);
            // CashReceived is an ordinary till key too, routed through the same handler, but its
            // object also gets an Animator.
            cm.cashReceiveBtn = Key("CashReceived", cm.calculator, till).gameObject;
            cm.cashReceiveBtn.AddComponent<Animator>();
            cm.realValueText = Txt("RealValue", cm.calculator);
            cm.imaginaryValueText = Txt("ImaginaryValue", cm.calculator);
            cm.dot = Txt("Dot", cm.calculator, ".").gameObject;
            cm.minus = Txt("MinusSign", cm.calculator, "-").gameObject;
            cm.totalPriceText = Txt("TotalText", machine);
            cm.incorrectPriceText = Txt("IncorrectPrice", machine);
            cm.balanceText = Txt("Balance", machine);
            cm.itemScanner = Obj("ItemScanner", machine, true, -200, 0);
            Trigger(cm.itemScanner);
            ItemScanner scanner = cm.itemScanner.AddComponent<ItemScanner>();
            cm.dataWindow = Obj("DataWindow", machine);
            // Each of the three windows gets a child text named "Value", so the three texts share
            // a name and only their parent tells them apart.
            foreach (string w in new[] { "ItemName", "ItemPrice", "TotalPrice" }) Txt("Value", Obj(w, cm.dataWindow));

            // The drawer: groups of change (Dollar-N notes, Cent-50 coins, tagged with their value).
            cm.drawer = Obj("Drawer", machine, true, 0, -200);
            cm.drawer.AddComponent<Animator>();
            DrawerHandler drawer = cm.drawer.AddComponent<DrawerHandler>();
            // Each tuple gives group, note name, tag and count: Dollar20 holds ten objects all
            // named "Dollar-20" and tagged "20". The tag is the value in dollars as text, so
            // Cent-50 is "0.5". Seventy notes in all: 30 + 10 + 10 + 5 + 5 + 10.
            foreach (var (group, note, tag, count) in new[] { ("Dollar1", "Dollar-1", "1", 30), ("Dollar10", "Dollar-10", "10", 10), ("Dollar20", "Dollar-20", "20", 10),
                ("Dollar50", "Dollar-50", "50", 5), ("Dollar100", "Dollar-100", "100", 5), ("Cent50", "Cent-50", "0.5", 10) })
            {
                GameObject g = Obj(group, cm.drawer);
                for (int i = 0; i < count; i++)
                {
                    GameObject n = Obj(note, g);
                    n.tag = tag;
                    n.AddComponent<Image>();
                    Trigger(n);
                }
            }
            GameObject slots = Obj("DrawerSlots", machine);
            // Five drawer slots, POSDollar-1 to POSDollar-100, one for each note value; there is
            // none for the fifty-cent coin.
            foreach (string v in new[] { "1", "10", "20", "50", "100" }) Obj("POSDollar-" + v, slots);
            Btn("DrawerButton1", machine, () => cm.ShowDrawer());

            // The cash receiver (the change tray handed to the customer) and where the money goes.
            cm.cashReceiverObj = Obj("CashReceiver(Clone)", machine, true, 150, 0);
            cm.cashReceiverObj.AddComponent<Image>();
            Trigger(cm.cashReceiverObj);
            cm.cashReceiverObj.AddComponent<CashReceiver>();
            cm.cashReceiverObj.AddComponent<DragAndDrop>();
            // The tray's drag component is added switched off and set to return to where it
            // started when dropped.
            IEventSystemItemDrag trayDrag = cm.cashReceiverObj.AddComponent<IEventSystemItemDrag>();
            trayDrag.enabled = false;
            trayDrag.ReturnToOrigin = true;
            cm._cashContainer = Obj("CashContainer", cm.cashReceiverObj);
            cm._coinsContainer = Obj("CoinsContainer", cm.cashReceiverObj);
            cm._receiptContainer = Obj("ReceiptContainer", cm.cashReceiverObj);
            GameObject denominations = Obj("CashDenomination", canvas);
            CashDenomination cdn = denominations.AddComponent<CashDenomination>();
            // The note, the item receipt, the credit card, the card receipt, the card container
            // and the star are all made under Prefabs, so each is an inactive template.
            cdn.note = Obj("Note", Prefabs());
            cdn.note.AddComponent<Image>();
            Txt("Text", cdn.note);
            cm.pf_cashReceipt = Obj("ItemReceipt", Prefabs());
            cm.pf_cashReceipt.AddComponent<Image>();
            cm.pf_cashReceipt.AddComponent<Animation>();
            Trigger(cm.pf_cashReceipt);

            // The belt, the item and its bag.
            GameObject belt = Obj("ConveyorBelt", canvas);
            belt.AddComponent<Animator>();
            // ItemStartPos is created with the same two numbers as Item just below, marking the
            // point the item starts from.
            Obj("ItemStartPos", canvas, true, -400, 0);
            GameObject item = Obj("Item", canvas, true, -400, 0);
            item.AddComponent<Image>();
            item.AddComponent<Animator>();
            ItemController ic = item.AddComponent<ItemController>();
            ic.priceText = Txt("ItemPriceText", item);
            ic.convairBelt = belt;
            ic.bag = Obj("Bag", canvas, true, -100, 50);
            ic.bag.AddComponent<Image>();
            ic.bag.AddComponent<Animator>();
            Trigger(ic.bag);
            BagHandler bag = ic.bag.AddComponent<BagHandler>();
            ic.trolly = Obj("Trolly", canvas, true, 300, -50);
            ic.trolly.AddComponent<Image>();
            ic.trolly.AddComponent<Animator>();
            // BagHandler is given the same item, bag and trolley objects that ItemController
            // holds, so both work on one set.
            bag._item = item;
            bag._bag = ic.bag;
            bag._trolly = ic.trolly;

            // The shelves: one StockItem for every item a customer carries; their restock dialogs
            // show over the shelves, and a video can shorten the wait.
            GameObject shelfRoot = Obj("Shelves", canvas);
            StockManager stock = shelfRoot.AddComponent<StockManager>();
            UnityRewardedVideoScript video = Obj("RewardedVideo", canvas).AddComponent<UnityRewardedVideoScript>();
            GameObject skipLayer = Obj("SkipTimerLayer", canvas);
            stock.stockItems = new List<StockItem>();
            // One shelf per entry of Data.Goods, in that order: ten shelves, with stockItems[0]
            // the apple shelf because Goods[0] is "apple".
            foreach (string good in Data.Goods) stock.stockItems.Add(Shelf(shelfRoot, good, video, skipLayer));

            // The customer: child 6 is where the player taps to take the payment.
            GameObject customer = Obj("Customer", canvas, true, 0, 250);
            customer.AddComponent<Image>();
            customer.AddComponent<Animator>();
            Trigger(customer);
            // Children are added to the customer in this order; putting a new child before
            // TapCustomer moves it off the index the comment above names.
            CustomerController cc = customer.AddComponent<CustomerController>();
            cc.customerGesture = Img("Gesture", customer);
            cc.customerEyes = Img("Eyes", customer);
            cc.customerGestureAnimator = Img("Character", customer);
            cc.customerGestureAnimator.gameObject.AddComponent<Animator>();
            cc.patenceBar = Img("PatienceBar", customer);
            cc.patenceBar.gameObject.AddComponent<Animation>();
            cc.patienceBarAnimation = Obj("PatienceBarPulse", customer);
            cc.wrongeItemCloud = Txt("WrongItemCloud", customer, "That is not mine!").gameObject;
            Btn("TapCustomer", customer, () => cc.ShowCash());
            // The card container is parented to the canvas, not to the customer, while its field
            // sits on CustomerController.
            cc.customerCardContainer = Obj("CustomerCardContainer", canvas, true, 0, 200);
            cc._ItemObject = item;
            cc._StockManagerObj = stock;
            // Clips finds timed messages by the object's name plus state, a frame after the state
            // plays. The names given here (CreditCard, CardReceipt, CardContainer, Dialog,
            // LevelObjective, Customer, Item, Bag) are the keys of its table, so renaming one
            // drops that object's events.
            cc.customerCard = Obj("CreditCard", Prefabs());
            cc.customerCard.AddComponent<Image>();
            cc.customerCard.AddComponent<Animator>();
            cc.customerCard.AddComponent<AnimationsHandler>();

            // The customer's notes: ten slots Denom1 to Denom10 (the last one holds the total).
            GameObject notes = Obj("CustomerCash", canvas, true, 0, 150);
            CustomerCashHandler cash = notes.AddComponent<CustomerCashHandler>();
            cash.denominationGrid = new GameObject[10];
            // Denom1 to Denom10 fill denominationGrid[0] to [9]: Denom10 lands at index 9. Each is
            // created with false, its Image disabled and its text set to "1".
            for (int i = 1; i <= 10; i++)
            {
                GameObject d = Obj("Denom" + i, notes, false, 40 * i, 0);
                d.AddComponent<Image>().enabled = false;
                Trigger(d);
                d.AddComponent<DragAndDrop>();
                d.AddComponent<CashPowerUpHandler>();
                Txt("Text", d, "1");
                cash.denominationGrid[i - 1] = d;
            }
            // The received-cash label is created under the canvas with false, apart from the notes
            // grid.
            cash.receivedCashText = Txt("ReceivedCash", canvas, "", false).gameObject;
            // One power-up position per note value, under the machine, in the same order as the
            // drawer slots.
            foreach (string v in new[] { "1", "10", "20", "50", "100" }) Obj("CashPowerUpPos" + v, machine);
            cm._customerCash = notes;
            cm._customerObjPos = customer;

            // The card machine: its keypad, the card container and receipt it gives.
            GameObject cardHandlerObj = Obj("CardHandler", canvas, true, 300, 100);
            CardHandler ch = cardHandlerObj.AddComponent<CardHandler>();
            ch.cardMachine = Obj("CardMachine", cardHandlerObj);
            CardMachine card = ch.cardMachine.AddComponent<CardMachine>();
            Action<Button> cardKeys = b => card.CardMachineMenu(b);
            // Card keys are "0Cr" to "9Cr", then "DotCr" and "OkCr", twelve in all; the suffix
            // keeps every card key's name apart from the till's "0" to "9".
            for (int d = 0; d <= 9; d++) Key(d + "Cr", ch.cardMachine, cardKeys);
            Key("DotCr", ch.cardMachine, cardKeys);
            Key("OkCr", ch.cardMachine, cardKeys);
            card.realValueText = Txt("CardRealValue", ch.cardMachine);
            card.imaginaryValueText = Txt("CardImaginaryValue", ch.cardMachine);
            card.dotText = Txt("CardDot", ch.cardMachine);
            card.incorrectAmountText = Txt("CardIncorrectAmount", ch.cardMachine);
            Trigger(Obj("CreditCardMachine", cardHandlerObj));
            Obj("CreditCardTarget", cardHandlerObj);
            card.cardReceiptContainer = Obj("CardReceiptContainer", cardHandlerObj);
            card.cardReceipt = Obj("CardReceipt", Prefabs());
            card.cardReceipt.AddComponent<Image>();
            card.cardReceipt.AddComponent<Animator>();
            card.cardReceipt.AddComponent<AnimationsHandler>();
            Obj("CardSlot", card.cardReceipt);
            card.cardContainer = Obj("CardContainer", Prefabs());
            card.cardContainer.AddComponent<Image>();
            Trigger(card.cardContainer);
            card.cardContainer.AddComponent<CardContainer>();
            card.cardContainer.AddComponent<Animator>();
            // Five marker objects under the card container template, made with no other setup.
            foreach (string c in new[] { "CardCont", "CardReceiptCont", "CardReceiptContPos", "ItemReceiptCont", "RecieptPos" }) Obj(c, card.cardContainer);
            GameObject tutorial = Obj("CreditCardTutorialHandler", canvas);
            tutorial.AddComponent<CreditCardTutorialHandler>();

            // The dialogs.
            GameDialogs gd = Obj("GameDialogs", canvas).AddComponent<GameDialogs>();
            // A single handler serves every dialog button; three different dialogs each have a
            // button named "Start", so the name alone does not say which dialog sent it.
            Action<Button> dlg = b => gd.DialgueButtonsHandler(b);
            gd._sceneLoaderObj = loader;
            gd.dialogBg = Obj("DialogBg", canvas);
            gd.levelObjective = Dialog("LevelObjective", canvas);
            Txt("ObjectiveTitle", gd.levelObjective, "Level objective");
            Txt("ObjectiveText", gd.levelObjective);
            Btn("Start", gd.levelObjective, dlg);
            gd.levelObjective.AddComponent<Animator>();
            gd.levelObjectiveAfterTutorial = Dialog("LevelObjectiveAfterTutorial", canvas);
            gd.levelObjectiveAfterTutorial.AddComponent<Animator>();
            Txt("TargetLabel", gd.levelObjectiveAfterTutorial, "Target");
            gd._levelObjectiveTargetScoreText = Txt("TargetScore", gd.levelObjectiveAfterTutorial);
            gd._levleObjectiveUnlockText = Txt("UnlockText", gd.levelObjectiveAfterTutorial, "Unlock new item");
            // The text for after an item purchase is created with false, beside the unlock text.
            gd._levelObjectiveTextAfterItemPurchase = Txt("ItemPurchasedText", gd.levelObjectiveAfterTutorial, "Reach the target", false);
            gd._levelObjectiveUnlockItem = Img("UnlockItem", gd.levelObjectiveAfterTutorial);
            Btn("Start", gd.levelObjectiveAfterTutorial, dlg);
            gd._dailyBonusLevelObjective = Dialog("DailyBonusLevelObjective", canvas);
            gd._dailyBonusLevelObjective.AddComponent<Animator>();
            Txt("BonusObjectiveText", gd._dailyBonusLevelObjective, "Daily bonus level");
            Btn("Start", gd._dailyBonusLevelObjective, dlg);

            gd.levelCompleted = Dialog("LevelCompleted", canvas);
            Txt("CompletedTitle", gd.levelCompleted, "Level completed");
            gd.bonusCashText = Txt("BonusCash", gd.levelCompleted);
            gd.earnedCashText = Txt("EarnedCash", gd.levelCompleted);
            gd.totalCashText = Txt("TotalCash", gd.levelCompleted);
            gd.bonusGoldTex = Txt("BonusGold", gd.levelCompleted);
            gd.earnedGoldText = Txt("EarnedGold", gd.levelCompleted);
            gd.totalGoldText = Txt("TotalGold", gd.levelCompleted);
            gd.homeButton = Btn("Home", gd.levelCompleted, dlg);
            gd.levelFailed = Dlg("LevelFailed", canvas, "Level failed", dlg, "Retry", "Home");
            gd.levelFailed15 = Dlg("LevelFailedTarget", canvas, "Target not reached", dlg, "Retry", "Home");
            gd.targetCashCount = Txt("TargetCash", gd.levelFailed15);
            gd.cashEarnedCount = Txt("CashEarned", gd.levelFailed15);
            gd._dailyBonusLevelCompleted = Dlg("DailyBonusLevelCompleted", canvas, "Daily bonus completed", dlg, "Home");
            gd._dailyBonusLevelFailed = Dlg("DailyBonusLevelFailed", canvas, "Daily bonus failed", dlg, "Home");
            gd.levelPaused = Dlg("LevelPaused", canvas, "Paused", dlg, "Resume", "Retry", "Home");
            // The save-me dialog's own OnTimerFinished is given the dialog and a GTimer set to 10.
            gd.saveMeAlert = Dlg("SaveMeAlert", canvas, "Keep the customer for 10 gold?", dlg, "SaveMeYes", "SaveMeNo");
            OnTimerFinished saveMeTimer = gd.saveMeAlert.AddComponent<OnTimerFinished>();
            saveMeTimer._saveMeDialog = gd.saveMeAlert;
            saveMeTimer._gTimer = Obj("SaveMeTimer", gd.saveMeAlert).AddComponent<GTimer>();
            saveMeTimer._gTimer.time = 10;
            gd.powerUps = Dlg("PowerUps", canvas, "Auto complete finishes the customer for you", dlg, "PowerUpBtn");
            gd.buyAutoCompletes = Dlg("BuyAutoCompletes", canvas, "3 auto completes for 10 gold", dlg, "BuyAC", "CancelAC");
            gd.buyAutoCollect = Dlg("BuyAutoCollect", canvas, "5 auto collects for 10 gold", dlg, "BuyACollect", "CancelACollect");
            gd.buyOffer = Dlg("BuyOfferDialog", canvas, "Starter pack: 20000 cash and 50 gold", dlg, "BuyOffer", "HideOffer");
            gd.noCoinsAvailable = Dlg("NoCoinsAvailable", canvas, "Not enough gold", dlg, "BuyMoreCoins");
            gd.posTrial = Dlg("POSTrial", canvas, "Try the POS machine on this level!", dlg, "POSTrialOK");

            // The help dialog (its sprite says what to do), the pointers and the tutorials.
            GameObject dialog = Dialog("Dialog", canvas, true);
            Img("DialogImage", dialog);
            dialog.AddComponent<Animator>();
            dialog.AddComponent<AnimationsHandler>();
            UserManual manual = Obj("UserManual", canvas).AddComponent<UserManual>();
            manual.tapPointer = Obj("TutorialTapPointer", canvas);
            RestockItemTutorial rt = Obj("RestockItemTutorial", canvas).AddComponent<RestockItemTutorial>();
            rt.ItemObject = item;
            rt.BagObject = ic.bag;
            rt.restockTutorialBg = Obj("RestockTutorialBg", canvas);
            rt.TextBg = Obj("RestockTutorialText", rt.restockTutorialBg);
            Txt("RestockTap", rt.TextBg, "Tap Restock to fill the shelf");
            Txt("RestockWait", rt.TextBg, "A shelf ran out: this customer waits for it!");
            rt.TimerHandPointer = Obj("TimerHandPointer", rt.restockTutorialBg);
            // Shelf gave every skip dialog a HideOnTimerFinnished, so GetComponent finds one. The
            // tutorial background only exists from this point, which is why it is handed over here
            // and not inside Shelf. The cast holds because Shelf adds only ShelfItem.
            foreach (StockItem shelf in stock.stockItems) ((ShelfItem)shelf).skipTimerDialog.GetComponent<HideOnTimerFinnished>()._RestockTutorialBg = rt.restockTutorialBg;
            // Index 0 is the apple shelf, so both tutorial buttons below call Restock on the apple
            // shelf directly, without the timer that the shelf's own button starts.
            ShelfItem tutorialShelf = (ShelfItem)stock.stockItems[0];
            rt.canRestockBtn = Btn("TutorialRestock", rt.restockTutorialBg, () => tutorialShelf.Restock());
            rt.canRestockBtn.gameObject.AddComponent<Animation>();
            Btn("TutorialRestockNow", rt.canRestockBtn.gameObject, () => tutorialShelf.Restock());

            ParticlesHandler ph = Obj("ParticlesHandler", canvas).AddComponent<ParticlesHandler>();
            ph._collectMoneyAnimation = Stars("CashStars", canvas);
            ph._collectGoldAnimation = Stars("GoldStars", canvas);
            // The string is both the field name handed to Set and, trimmed of underscores at both
            // ends by Timed, the object's name: "_itemInBagParticles" becomes
            // "itemInBagParticles".
            foreach (string p in new[] { "_itemInBagParticles", "_bagInTrollyParticles", "_PosTrialParticles", "_levelCompletionParticle" })
                Set(ph, p, Timed(p, canvas));

            GameObject racks = Obj("RacksHandler", canvas);
            RacksHandler rh = racks.AddComponent<RacksHandler>();
            // One object per rack with a Lock child, in Data.Racks order, plus a matching
            // "<rack>-lock" object under RacksHandler, as in "fish-rack-lock".
            rh.storeRacks = Data.Racks.Select(r => { GameObject g = Obj(r, canvas); Obj("Lock", g); return g; }).ToArray();
            foreach (string r in Data.Racks) Obj(r + "-lock", racks);

            // GamePlay is given the help dialog, the store root and three pointers made here, plus
            // the card machine locker.
            GamePlay play = Obj("GamePlay", canvas).AddComponent<GamePlay>();
            play.dialog = dialog;
            play.gameStore = gameStore;
            play.handPointer = Obj("HandPointer", canvas);
            play.tapPointer = Img("TapPointer", canvas).gameObject;
            play.returnCashPointer = Obj("ReturnCashPointer", canvas);
            play.cardMachineLocker = Obj("CardMachineLocker", canvas);

            GamePlayHeader header = Obj("GamePlayHeader", canvas).AddComponent<GamePlayHeader>();
            Action<Button> head = b => header.GamePlayHeaderMenu(b);
            header.currentCustomerText = Txt("CurrentCustomer", header.gameObject);
            header.totalCustomersText = Txt("TotalCustomers", header.gameObject);
            header.totalCashText = Txt("Cash", header.gameObject);
            header.totalGoldText = Txt("Gold", header.gameObject);
            header.autoCompleteButton = Btn("AutoComplete", header.gameObject, head);
            header.autoCompleteButton.gameObject.AddComponent<Animator>();
            Txt("AutoCompleteCount", header.autoCompleteButton.gameObject);
            header.autoCollectButton = Btn("AutoCollect", header.gameObject, head);
            header.autoCollectButton.gameObject.AddComponent<Animator>();
            Txt("AutoCollectCount", header.autoCollectButton.gameObject);
            Btn("PauseButton", header.gameObject, head);
            // CoinsButton calls ShowCoinsStore directly; the other header buttons go through
            // GamePlayHeaderMenu.
            Btn("CoinsButton", header.gameObject, () => header.ShowCoinsStore());
            header.semiTransparentBg = Obj("SemiTransparentBg", canvas);
            header.semiTransparentBgAutoCollect = Obj("SemiTransparentBgAutoCollect", canvas);
        }

        /// <summary>A dialog with its message and buttons that call the handler.</summary>
        static GameObject Dlg(string name, GameObject parent, string text, Action<Button> handler, params string[] buttons)
        {
            // The dialog is made with Dialog's default third argument, unlike the few Dialog calls
            // above that pass true.
            GameObject d = Dialog(name, parent);
            // The message child is the dialog name plus "Text": "LevelFailed" gets
            // "LevelFailedText".
            Txt(name + "Text", d, text);
            // Every button passes itself to the same handler, so a dialog's buttons are told apart
            // only by the names listed in the call.
            foreach (string b in buttons) Btn(b, d, handler);
            return d;
        }

        /// <summary>Holds prefabs: inactive, so what is under it is found by no search.</summary>
        static GameObject Prefabs()
        {
            // The first call makes the root with no parent and false; every later call finds it by
            // name and reuses it, so all templates share one root.
            return Named("Prefabs") ?? Obj("Prefabs", null, false);
        }

        /// <summary>An effect that hides itself after a while, as the particle objects do.</summary>
        static GameObject Timed(string name, GameObject parent)
        {
            // Trim removes underscores at both ends only, so "_PosTrialParticles" becomes
            // "PosTrialParticles". The effect starts with false and its TimedDeActivator waits 1.
            GameObject g = Obj(name.Trim('_'), parent, false);
            g.AddComponent<TimedDeActivator>()._Delay = 1;
            return g;
        }

        static StarsAnimation Stars(string name, GameObject parent)
        {
            StarsAnimation s = Obj(name, parent).AddComponent<StarsAnimation>();
            // The start and end markers are siblings of the stars object, under the same parent;
            // the end marker is the one given 0 and 300.
            s._StartPoint = (RectTransform)Obj(name + "Start", parent).transform;
            s._EndPoint = (RectTransform)Obj(name + "End", parent, true, 0, 300).transform;
            // The stars spawn around the start point.
            s._StartPositionDelta = new Vector3(20, 20, 0);
            // The star template goes under Prefabs like the other templates.
            s._StarPrefab = Obj("Star", Prefabs());
            s._StarPrefab.AddComponent<Image>();
            return s;
        }

        /// <summary>A shelf for one good, with its stock, restock timer and costs for each level.</summary>
        static StockItem Shelf(GameObject parent, string good, UnityRewardedVideoScript video, GameObject skipLayer)
        {
            // Each shelf object is "Shelf-" plus the good: "Shelf-milk".
            GameObject g = Obj("Shelf-" + good, parent);
            g.AddComponent<Animation>();
            ShelfItem s = g.AddComponent<ShelfItem>();
            s.itemName = good;
            // Level 15's shelves hold two: its third customer's milk is out of stock unless restocked.
            s.StockPerLevel = Enumerable.Range(1, 30).Select(l => l < 8 ? 99 : l == 15 ? 2 : 3).ToArray();
            // Thirty entries each, one per level: a 60 second restock, or 20 after a video; 5
            // coins, or 2 after a video.
            s.TimePerLevel = Enumerable.Repeat(60f, 30).ToArray();
            s.TimeAfterWatchingVideo = Enumerable.Repeat(20f, 30).ToArray();
            s.CoinsPerLevel = Enumerable.Repeat(5, 30).ToArray();
            s.CoinsAfterWatchingVideo = Enumerable.Repeat(2, 30).ToArray();
            s._ShelfItemImage = Img("ShelfImage", g);
            s._textCount = Txt("Count", g);
            // Both sprites carry only a name: "cheese-stocked" and "cheese-empty" for the cheese
            // shelf.
            s._StockedSprite = new Sprite { name = good + "-stocked" };
            s._StockedEmptySprite = new Sprite { name = good + "-empty" };
            s._gTimer = Obj("RestockTimer", g).AddComponent<GTimer>();
            s.timeText = Txt("RestockTime", g);
            s.coinsText = Txt("RestockCoins", g);
            // The restock button starts the timer and offers to skip it.
            s.skipTimerDialog = Dialog("SkipTimerDialog", g);
            // The click starts the timer before showing the skip dialog. The button is created
            // with false, which the other shelf buttons are not given.
            s._RestockButton = Btn("Restock", g, () => { s.RestockWithTimer(); s.skipTimerDialog.SetActive(true); }, false);
            s._RestockButton.gameObject.AddComponent<Animation>();
            SkipTimerHandle skip = s.skipTimerDialog.AddComponent<SkipTimerHandle>();
            skip.shelveItem = s;
            skip._rewardedVideoScript = video;
            // The skip dialog knows its own shelf and the shared SkipTimerLayer, the two parents
            // it is moved between.
            skip._skipTimerDialogOrigParent = g;
            skip._skipTimerDialogTempParent = skipLayer;
            // Watching a video goes through the one shared rewarded-video object, while gold and
            // close act on this shelf alone.
            skip.videoButton = Btn("WatchVideo", s.skipTimerDialog, () => video.ShowRewardedAd()).gameObject;
            Btn("SkipWithGold", s.skipTimerDialog, () => s.SkipTimerWithCoins());
            Btn("CloseSkipTimer", s.skipTimerDialog, () => s.skipTimerDialog.SetActive(false));
            // The dialog closes by itself after a few seconds, or at once when the shelf is nearly refilled.
            HideOnTimerFinnished hide = s.skipTimerDialog.AddComponent<HideOnTimerFinnished>();
            hide.skipTimerDialog = s.skipTimerDialog;
            hide._stockingTimer = s._gTimer;
            // The closing timer is set to 5 and is separate from the shelf's restock timer, which
            // it is also given.
            hide._gTimer = Obj("SkipTimer", s.skipTimerDialog).AddComponent<GTimer>();
            hide._gTimer.time = 5;
            return s;
        }
    }
}
