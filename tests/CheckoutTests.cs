/*
 * Plays the checkout screen through the Play helpers. Each test starts from progress written into
 * PlayerPrefs by Relaunch or ToCheckout. It then clicks keys, drags items, notes and receipts onto
 * named objects, and uses Wait to let timed steps finish before the next action. Results are read
 * back from named objects' UI through the small helpers below, or from the game's singleton
 * managers. Prices traced through the tests: level 2 serves a $6 item then a $12 one, level 7 a
 * $3.5 milk then a $4 item, and level 8 a $2 item then a $6 one.
 */
using System.Linq;
using GamePlayer;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CheckoutTests : Play
{
    static string Text(string name) { return Kit.Named(name).GetComponent<Text>().text; }
    static string Sprite(string name) { return Kit.Named(name).GetComponent<Image>().overrideSprite.name; }
    /// <summary>
    /// A window's value is the Text on its first child, so reordering the children of ItemName,
    /// ItemPrice or TotalPrice would break these reads.
    /// </summary>
    static string Window(string name) { return Kit.Named(name).transform.GetChild(0).GetComponent<Text>().text; }
    /// <summary>
    /// Reads the shelf's stock field itself, while CountShown reads the number the shelf displays;
    /// J21 checks that the two agree.
    /// </summary>
    static int Stock(string good) { return Kit.Named("Shelf-" + good).GetComponent<ShelfItem>()._InStockUnits; }
    static string CountShown(string good) { return Kit.Named("Shelf-" + good).transform.Find("Count").GetComponent<Text>().text; }

    /// <summary>Keys the item's price and Plus, then drags it into the bag.</summary>
    static void KeyAndBag()
    {
        // Keys exactly the current item's price, so Plus accepts it; any other amount gets
        // Incorrect price!, as the last keypad test shows.
        KeyAmount(ItemController.Instance.itemPrice);
        Click("Plus");
        Wait(2);
        Drag("Item", "Bag");
        Wait(2.5f);
    }

    [Fact]
    public void J16_TheRestockPanelFillsTheLevelsShelvesThenNextOpensTheCheckout()
    {
        // Level 4 is both unlocked and current, and J12 shows that such a level leads from machine
        // selection to the restock screen.
        Relaunch(("LockedLevels", 4), ("CurrentLevel", 4), ("ShouldShowOffer", 0));
        ToMachineSelection();
        Click("Next");
        Assert.Equal("StockItems", Engine.loadedScene);
        Click("OpenBox");
        // After the box opens, Slot6 holds an active child and Slot1 does not; the drags below
        // fill Slots 6 to 10.
        Assert.True(Kit.Named("Slot6").transform.GetChild(0).gameObject.activeSelf);
        Assert.False(Kit.Named("Slot1").transform.GetChild(0).gameObject.activeSelf);
        Assert.Equal("2D/GamePlay/gp_restock/restock/restock_item_1", Kit.Named("StockItem1").GetComponent<Image>().sprite.name);
        Wait(3.5f);
        Assert.Contains("anim_stockItem_scale1", Kit.Named("StockItem1").GetComponent<Animation>().played);
        Assert.True(Shown("HandPointer"));
        for (int i = 1; i <= 4; i++) Drag("StockItem" + i, "Slot" + (5 + i));
        Vector3 start = Kit.Named("StockItem5").transform.position;
        // A drop on a slot outside 6 to 10 is refused: the item goes back to where it started and
        // Next stays hidden.
        Drag("StockItem5", "Slot1");
        Wait(2);
        Assert.False(Shown("Next"));
        Assert.Equal(start, Kit.Named("StockItem5").transform.position);
        Drag("StockItem5", "Slot10");
        Wait(2);
        // The scene load finishes within the second waited, so the output of the click and of the
        // wait are searched together.
        Assert.Contains("scene loaded: GamePlay", Click("Next") + Wait(1));
    }

    [Fact]
    public void J17_LevelStartTrialStoreOrObjective()
    {
        // Level 7 opens on the POS trial, and after its OK the machine sprite is ms_m3, against
        // ms_m1 on level 2 below.
        ToCheckout(7);
        Assert.True(Shown("POSTrial"));
        Click("POSTrialOK");
        Wait(1);
        Assert.Equal("2D/LevelSelection/ms_m3", Sprite("Machine"));
        Assert.True(Shown("LevelObjectiveAfterTutorial"));

        // Level 3 opens the items store instead, pointing at the vegetables rack and asking 1000
        // cash.
        ToCheckout(3);
        Assert.True(Shown("ItemsStore"));
        Assert.True(Shown("Indicator-vegetables-rack"));
        Assert.Equal("1000", Text("RequiredCash"));

        ToCheckout(21, ("bakery-rack", 1));
        Assert.True(Shown("_bakeryRack") && Shown("_bakeryRackLock"));
        ToCheckout(2);
        Assert.Equal("2D/LevelSelection/ms_m1", Sprite("Machine"));
        Assert.True(Shown("LevelObjectiveAfterTutorial"));
        Assert.Equal(GameManager.Instance.levelObj.targetScore.ToString(), Text("TargetScore"));
        Assert.True(Shown("UnlockText"));
        Assert.False(Shown("Customer"));
        Click("Start");
        Wait(1);
        Assert.True(Shown("Customer"));
        Assert.Equal("3", Text("TotalCustomers"));
    }

    [Fact]
    public void J18_ItemsComeOneAtATimeAnOutOfStockOneIsSkipped()
    {
        // Level 15's shelves hold two milks; its third customer asks for the third.
        ToCheckout(15, ("Potato-rack", 1), ("Bringial-rack", 1));
        Click("Start");
        Wait(2.5f);
        Assert.Equal("apple", ItemController.Instance.itemName);
        // The apple's shelf then holds 1, and the field and the shown count agree.
        Assert.Equal(1, Stock("apple"));
        Assert.Equal("1", CountShown("apple"));
        ServeCustomer();
        ServeCustomer();
        // Stock reads 0 after two customers, so the third customer's milk is skipped rather than
        // served.
        Assert.Equal(0, Stock("milk"));
        ServeItems();
        // Without the milk the items come to 12, and TapCustomer shows that the items are done.
        Assert.Equal(12, GameManager.Instance.allItemsPrice);
        Assert.True(Shown("TapCustomer"));
    }

    [Fact]
    public void J19_OnLevel1TheGuidedTapsRefuseAnyOtherKey()
    {
        ToCheckout(1);
        Click("Start");
        Wait(3);
        // Level 1 guides each tap, and 8 is not the guided key, so nothing is keyed.
        Click("8");
        Assert.Equal("", Text("RealValue"));
        Click("7");
        Click("Point");
        // The second Point is refused like any other unguided key; 7 went before the point and 5
        // goes after it.
        Click("Point");
        Click("5");
        Assert.Equal("7", Text("RealValue"));
        Assert.Equal("5", Text("ImaginaryValue"));
        // Clear is not a guided key either, so the 7 stays.
        Click("Clear");
        Assert.Equal("7", Text("RealValue"));
    }

    [Fact]
    public void J20_J22_ScanningShowsTheItemAndTheTotalAndRescanningTakesACancelledItemOff()
    {
        ToCheckout(7);
        Click("POSTrialOK");
        Wait(1);
        Click("Start");
        ServeCustomer();
        Wait(2.5f);
        Assert.True(Shown("ItemScanner"));
        Drag("Item", "ItemScanner");
        Assert.NotNull(GameObject.Find("ScannerLight"));
        Assert.Equal("milk", Window("ItemName"));
        Assert.Equal("$ 3.5", Window("ItemPrice"));
        Assert.Equal("$ 3.5", Window("TotalPrice"));
        Wait(2);
        Drag("Item", "Bag");
        Wait(2.5f);
        Drag("Item", "ItemScanner");
        // The second item is $4, so 3.5 + 4 = 7.5.
        Assert.Equal("$ 7.5", Window("TotalPrice"));
        Wait(2);
        Drag("Item", "Bag");
        Wait(2.5f);
        // The third item bagged is a cancelled one. The cloud shows, and scanning it again takes
        // the $4 back off, 7.5 - 4 = 3.5, both in the window and in allItemsPrice.
        Assert.True(Shown("WrongItemCloud"));
        Drag("Item", "ItemScanner");
        Assert.Equal("$ 3.5", Window("TotalPrice"));
        Assert.Equal(3.5, GameManager.Instance.allItemsPrice);
        Assert.False(Shown("WrongItemCloud"));
    }

    [Fact]
    public void J21_J22_BaggingBringsTheNextItemThenTheCancelledOneComesBackAndGoesToItsShelf()
    {
        // Level 8 with the restock tutorial marked done and cheese-rack saved as 1. Its items come
        // at $2, then $6, then the cancelled $6 back at -6.
        ToCheckout(8, ("RestockItemTutorialStatus", 1), ("cheese-rack", 1));
        Click("Start");
        ServeCustomer();
        Assert.Equal("1", Text("CurrentCustomer"));
        Wait(2.5f);
        Assert.Equal(2, ItemController.Instance.itemPrice);
        Drag("Item", "ItemScanner");
        Wait(2);
        Drag("Item", "Bag");
        Wait(2.5f);
        Assert.Equal(6, ItemController.Instance.itemPrice);
        int cheese = Stock("cheese");
        Drag("Item", "ItemScanner");
        Wait(2);
        Drag("Item", "Bag");
        Wait(2.5f);
        // The cancelled item's cheese goes back to the shelf, raising both the stock field and the
        // shown count by one.
        Assert.Equal(-6, ItemController.Instance.itemPrice);
        Assert.True(Shown("WrongItemCloud"));
        Assert.Equal(cheese + 1, Stock("cheese"));
        Assert.Equal((cheese + 1).ToString(), CountShown("cheese"));
        Drag("Item", "ItemScanner");
        // Rescanning takes it off, so 2 + 6 - 6 = 2.
        Assert.Equal(2, GameManager.Instance.allItemsPrice);
        Assert.False(Shown("WrongItemCloud"));
    }

    [Fact]
    public void J23_CashIntoTheDrawerChangeBackNoteByNoteThenTheReceiptAndTheNextCustomer()
    {
        ToCheckout(2);
        Click("Start");
        Wait(2.5f);
        KeyAndBag();
        KeyAndBag();
        Click("TapCustomer");
        // The two items at $6 and $12 come to 18, and the customer hands over 30.
        Assert.Equal("Total: $30", Text("TotalReceivedCash"));
        Click("CashReceived");
        Click("3");
        Click("0");
        Click("Total");
        // 30 keyed as received, less the 18 owed, gives 12 in change.
        Assert.Equal("Balance = 12", Text("Balance"));
        Click("DrawerButton1");
        Wait(1.5f);
        Drag("Denom1", "Dollar-10");
        Wait(1.2f);
        Drag("Denom2", "Dollar-20");
        Wait(1.2f);
        // A $20 note is more than the 12 owed, so the container takes nothing.
        Drag("Dollar-20", "CashReceiver(Clone)");
        Assert.Equal(0, Kit.Named("CashContainer").transform.childCount);
        Drag("Dollar-10", "CashReceiver(Clone)");
        Drag("Dollar-1", "CashReceiver(Clone)");
        Drag("Dollar-1", "CashReceiver(Clone)");
        // 10 + 1 + 1 makes the 12, which is three notes in the container.
        Assert.Equal(3, Kit.Named("CashContainer").transform.childCount);
        Wait(2.5f);
        Drag("ItemReceipt", "CashReceiver(Clone)");
        Wait(0.5f);
        Drag("CashReceiver(Clone)", "Customer");
        ToTrolley();
        Assert.Equal("22", Text("Cash"));
        Assert.Equal("1", Text("CurrentCustomer"));
    }

    [Fact]
    public void J24_TheCardIsGuidedTheFirstTimeThenBothReceiptsGoBack()
    {
        // Level 4 with vegetables-rack and credit-card-machine saved as 1. PowerUpBtn is clicked
        // before each of the two items is keyed and bagged.
        ToCheckout(4, ("vegetables-rack", 1), ("credit-card-machine", 1));
        Click("Start");
        ServeCustomer();
        ServeCustomer();
        for (int i = 0; i < 2; i++)
        {
            Wait(2.5f);
            Click("PowerUpBtn");
            KeyAndBag();
        }
        Click("TapCustomer");
        Drag("CreditCard", "CreditCardMachine");
        Wait(2);
        Assert.True(Shown("CardMachine"));
        // The first card payment is guided, so 5Cr, not being the guided key, keys nothing.
        Click("5Cr");
        Assert.Equal("", Text("CardRealValue"));
        // 15.5 is keyed on the card pad, whose keys carry the Cr suffix and whose point key is
        // DotCr. The real part shows 15.
        KeyAmount(15.5, "Cr", "DotCr");
        Assert.Equal("15", Text("CardRealValue"));
        Click("OkCr");
        Assert.Equal(1, PlayerPrefs.GetInt("CreditCardTutorial"));
        Assert.False(Shown("CardMachine"));
        Wait(1.5f);
        // After OK the card receipt becomes the credit card's parent, so dragging the receipt
        // carries the card with it.
        Assert.Same(GameObject.Find("CardReceipt").transform, GameObject.Find("CreditCard").transform.parent);
        Drag("CardReceipt", "CardContainer");
        Wait(1.5f);
        Drag("ItemReceipt", "CardContainer");
        Wait(0.5f);
        Drag("CardContainer", "Customer");
        ToTrolley();
        Assert.True(Shown("LevelCompleted"));
    }

    [Fact]
    public void J25_PatienceRunsOutAtTheLevelsPaceThenSaveMeOrFail()
    {
        ToCheckout(2, ("TotalGold", 10));
        Click("Start");
        // Level 2's patience is 10.1 seconds, then 13.5 a step. After 10.1 + 5 × 13.5 = 77.6
        // seconds the customer is angry but no alert shows yet; one more step, at 91.1 seconds,
        // brings Save Me.
        Wait(10.1f + 13.5f * 5);
        Assert.Equal("2D/GamePlay/gp_characters/gp_character-4-angry", Kit.Named("Gesture").GetComponent<Image>().overrideSprite.name);
        Assert.False(Shown("SaveMeAlert"));
        Wait(13.5f);
        Assert.True(Shown("SaveMeAlert"));
        // With 10 gold saved, Save Me spends all of it and the game keeps running.
        Click("SaveMeYes");
        Assert.False(Shown("SaveMeAlert"));
        Assert.Equal(0, StocksManager.Instance.GetGold());
        Assert.Equal(GameManager.GameState.Running, GameManager.GameStateEnum);

        ToCheckout(2);
        Click("Start");
        Wait(10.1f + 13.5f * 6);
        // Without gold, Yes opens the no-coins notice, and No then fails the level against its
        // target.
        Click("SaveMeYes");
        Assert.True(Shown("NoCoinsAvailable"));
        Click("SaveMeNo");
        Wait(1.1f);
        Assert.True(Shown("LevelFailedTarget"));

        ToCheckout(1);
        Click("Start");
        // Level 1 steps every 15 seconds, so 10.1 + 6 × 15 = 100.1 seconds, and it ends on
        // LevelFailed rather than on the target screen.
        Wait(10.1f + 15 * 6);
        Assert.True(Shown("LevelFailed"));
    }

    [Fact]
    public void J26_TheLevelEndsAgainstItsTargetAndPlayGoesOnInOneRun()
    {
        PlayLevel1();
        Assert.Equal(2, GameManager.Instance.GetUnlockedLevels());
        Click("Home");
        Wait(1);
        Click("NoThanks");
        // Nothing of the checkout stays on the map.
        Assert.DoesNotContain("Level completed", Player.Show());

        FromMap(2);
        PlayThrough();
        Assert.Equal("66", Text("EarnedCash"));
        Assert.Equal("200", Text("BonusCash"));
        Assert.Equal(3, GameManager.Instance.GetUnlockedLevels());
        Click("Home");
        Assert.True(Shown("ItemsStore"));
        // Progress as saved up to level 15: its racks bought, the restock tutorial done.
        foreach (var (key, value) in new[] { ("Potato-rack", 1), ("Bringial-rack", 1), ("RestockItemTutorialStatus", 1), ("RestockItemStatus", 1), ("LockedLevels", 15), ("CurrentLevel", 15) })
            PlayerPrefs.SetInt(key, value);
        Assert.Contains("scene loaded: LevelSelection", Click("StoreHome") + Wait(1));

        // Level 15's third customer asks for a milk its shelf no longer holds: the level ends below its target.
        FromMap(15);
        Click("Start");
        for (int c = 0; c < 3; c++) ServeCustomer();
        Assert.True(Shown("LevelFailedTarget"));
        Assert.Equal("25", Text("TargetCash"));
        Assert.Equal("20", Text("CashEarned"));
        Assert.Contains("scene loaded: GamePlay", Click("Retry") + Wait(1));
        Assert.DoesNotContain("Target not reached", Player.Show());
        Wait(1);
        Click("Start");
        Wait(3);
        Click("PauseButton");
        Assert.Contains("scene loaded: LevelSelection", Click("Home") + Wait(1));
        // The left customer's patience runs out on no screen.
        Wait(120);
        Assert.DoesNotContain("Target not reached", Player.Show());

        // The milk shelf refilled with gold before the third customer: the target is reached.
        FromMap(15);
        Click("Start");
        for (int c = 0; c < 2; c++) ServeCustomer();
        Click("Restock");
        Click("SkipWithGold");
        ServeCustomer();
        Assert.True(Shown("LevelCompleted"));
        // Earnings rise from 20 to 25 once the third customer's milk can be sold, which meets the
        // target of 25 exactly.
        Assert.Equal("25", Text("EarnedCash"));
    }

    [Fact]
    public void J26_Level7MarksThePOSTutorial()
    {
        ToCheckout(7);
        Click("POSTrialOK");
        Wait(1);
        PlayThrough();
        Assert.Equal(1, PlayerPrefs.GetInt("POSTutorial"));
        Assert.True(GameConstants.shouldShowrateUsDialog);
    }

    [Fact]
    public void J27_PauseAndResumeByTheHeaderButtonOrTheBackKey()
    {
        ToCheckout(2);
        Click("Start");
        Wait(3);
        Click("PauseButton");
        Assert.True(Shown("LevelPaused"));
        Assert.Equal(0, Time.timeScale);
        Click("Resume");
        Assert.False(Shown("LevelPaused"));
        Assert.Equal(1, Time.timeScale);
        Key();
        Assert.True(Shown("LevelPaused"));
        // The back key opens the pause screen, but a second press does not close it.
        Key();
        Assert.True(Shown("LevelPaused"));
    }

    [Fact]
    public void KeyedDigitsMakeTheAmountAndPlusTakesOnlyTheItemsPrice()
    {
        ToCheckout(2);
        Click("Start");
        Wait(3);
        Assert.Equal(6, ItemController.Instance.itemPrice);
        foreach (string k in new[] { "1", "2", "Point", "5" }) Click(k);
        // Digits before Point go to RealValue and digits after it to ImaginaryValue, so 1, 2,
        // Point, 5 show 12 and 5.
        Assert.Equal("12", Text("RealValue"));
        Assert.Equal("5", Text("ImaginaryValue"));
        Click("Plus");
        // Plus keeps the keyed 12.5 in currentTotal even while it refuses the amount as not the $6
        // price.
        Assert.Equal(12.5, CashManager.Instance.currentTotal);
        Assert.Equal("Incorrect price!", Text("IncorrectPrice"));
        Click("Clear");
        Click("6");
        Click("Plus");
        Assert.Equal("Total = 6", Text("TotalText"));
        Assert.Equal(6, GameManager.Instance.allItemsPrice);
        // A wrong entry keyed on: 1 is wrong for the $12 item, 1 then 2 is right.
        Wait(2);
        Drag("Item", "Bag");
        Wait(2.5f);
        Assert.Equal(12, ItemController.Instance.itemPrice);
        Click("1");
        Click("Plus");
        Assert.Equal("Incorrect price!", Text("IncorrectPrice"));
        // The 2 is keyed onto the refused 1, making 12, and after Plus the total is 6 + 12 = 18.
        Click("2");
        Click("Plus");
        Assert.Equal("Total = 18", Text("TotalText"));
        Click("Minus");
        Click("Total");
        Assert.Equal(CashManager.CashManagerStates.None, CashManager.CashManagerStatesEnum);
    }

    [Fact]
    public void ChangeIsAcceptedUpToTheBalanceAndSplitLargestNoteFirst()
    {
        ToCheckout(2);
        CashManager cm = CashManager.Instance;
        Kit.Set(cm, "balance", 37.5);
        // Engine.Call and Kit.Set reach the manager's members by name. The split of 37.5 is 20,
        // 10, seven 1s and 0.5, which sums to 37.5 and uses no 5.
        Assert.Equal(new[] { 20, 10, 1, 1, 1, 1, 1, 1, 1, 0.5 }, (double[])Engine.Call(cm, "GetPointerPositionAt", null));
        Kit.Set(cm, "balance", 2.5);
        // BalanceChecker takes an amount only while the running count stays within the balance of
        // 2.5. 1 fits, 1 + 2 = 3 does not, and 1 + 1 = 2 does, so balanceCount ends at 2.
        Assert.True(cm.BalanceChecker(1));
        Assert.False(cm.BalanceChecker(2));
        Assert.True(cm.BalanceChecker(1));
        Assert.Equal(2, Kit.Get<double>(cm, "balanceCount"));
    }
}
