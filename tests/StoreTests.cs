/*
 * Two xUnit test classes built on Play drive the game through its UI and read the results back
 * from StocksManager, PlayerPrefs and on-screen Text. ToCheckout opens a level with key/value
 * pairs set up beforehand; Click, Drag and Wait stand in for the player. Each test runs several
 * steps in a fixed order, and gold, cash and power-up counts carry over from one step to the next.
 * Billing purchases grant nothing until StoreInventory.PayPendingPurchase is called, so the
 * asserts on either side of that call check the grant.
 */
using GamePlayer;
using Soomla.Store;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PowerUpTests : Play
{
    /// <summary>
    /// Reads the Text component of a named object, so HUD values are compared as strings.
    /// </summary>
    static string Text(string name) { return Kit.Named(name).GetComponent<Text>().text; }

    [Fact]
    public void J28_AutoCompleteFinishesTheCustomerThenChargesAreBought()
    {
        ToCheckout(4, ("credit-card-machine", 1));
        Click("Start");
        Wait(2.5f);
        Assert.True(Shown("PowerUps"));
        Click("PowerUpBtn");
        Click("AutoComplete");
        // Using AutoComplete leaves no charges, which is why the next tap opens the buy dialog.
        Assert.Equal(0, StocksManager.Instance.GetAutoCompleteCount());
        ToTrolley();
        // Cash of 34 and customer index 1 show the first customer was finished and paid for.
        Assert.Equal("34", Text("Cash"));
        Assert.Equal("1", Text("CurrentCustomer"));

        Wait(2.5f);
        Click("AutoComplete");
        Assert.True(Shown("BuyAutoCompletes"));
        Click("BuyAC");
        Assert.True(Shown("NoCoinsAvailable"));
        Click("BuyMoreCoins");
        Assert.True(Shown("BuyOfferDialog"));
        Assert.Contains("billing asked: cash_register_starterpack", Click("BuyOffer"));
        // Gold is still 1 after the billing request. Paying it raises gold to 51 and the charge
        // count to 3.
        Assert.Equal(1, StocksManager.Instance.GetGold());
        StoreInventory.PayPendingPurchase();
        Assert.Equal(51, StocksManager.Instance.GetGold());
        Assert.Equal(3, StocksManager.Instance.GetAutoCompleteCount());
        Click("HideOffer");
        Click("BuyAC");
        // Buying from the dialog costs 10 gold: 51 becomes 41.
        Assert.Equal(41, StocksManager.Instance.GetGold());
        Click("AutoComplete");
        Assert.Equal(2, StocksManager.Instance.GetAutoCompleteCount());
        ToTrolley();
        Assert.Equal("2", Text("CurrentCustomer"));
        // The last customer served by hand, then AutoComplete as the bag goes into the trolley:
        // nothing is left to finish and no charge is spent.
        ServeItems();
        PayByCard();
        Wait(2);
        Drag("Bag", "Trolly");
        Click("AutoComplete");
        // Once the bag is in the trolley there is nothing left to finish, so the count stays at 2.
        Assert.Equal(2, StocksManager.Instance.GetAutoCompleteCount());

        // On a POS level a scanned item is paid for too when auto-complete finishes the customer.
        ToCheckout(8, ("cheese-rack", 1));
        int cash = StocksManager.Instance.GetCash();
        Click("Start");
        Wait(2.5f);
        Drag("Item", "ItemScanner");
        Wait(2);
        Click("AutoComplete");
        ToTrolley();
        // Cash rises by 10 over the value read before Start, because the scanned item was paid for
        // too.
        Assert.Equal((cash + 10).ToString(), Text("Cash"));
    }

    [Fact]
    public void J29_AutoCollectPaysTheNotesInThenFiveMoreCostTenGold()
    {
        ToCheckout(4, ("credit-card-machine", 1), ("TotalGold", 10));
        Click("Start");
        ServeItems();
        OpenDrawer();
        Vector3 note = Kit.Named("Denom1").transform.localPosition;
        Click("AutoCollect");
        Assert.Equal(0, StocksManager.Instance.GetAutoCollectCount());
        Wait(2);
        // Auto-collect sets shouldBalanceReturn, so the change step can follow.
        Assert.True(CashManager.Instance.shouldBalanceReturn);
        Assert.False(Kit.Named("Denom1").GetComponent<Image>().enabled);
        // Each note flew to the drawer and was put back in its own slot.
        Assert.Equal(note, Kit.Named("Denom1").transform.localPosition);
        GiveChange();
        ToTrolley();

        // Bought while the next customer's item is on the belt: nothing to collect yet.
        Wait(2.5f);
        Click("AutoCollect");
        Assert.True(Shown("BuyAutoCollect"));
        Click("BuyACollect");
        Assert.Equal(1, StocksManager.Instance.GetGold());
        Assert.Equal(5, StocksManager.Instance.GetAutoCollectCount());
        Click("AutoCollect");
        // With the item still on the belt there is nothing to collect, so the charge is not spent.
        Assert.Equal(5, StocksManager.Instance.GetAutoCollectCount());
        ServeItems();
        OpenDrawer();
        Click("AutoCollect");
        // With the drawer open, one charge is used: 5 becomes 4.
        Assert.Equal(4, StocksManager.Instance.GetAutoCollectCount());
        Wait(2);
        Assert.True(CashManager.Instance.shouldBalanceReturn);
    }
}

public class StoreTests : Play
{
    [Fact]
    public void J30_TheLevelsItemIsBoughtWithCashAndGoldAndStaysUnlocked()
    {
        ToCheckout(3, ("TotalCash", 1000), ("TotalGold", 10));
        Click("vegetables-rack");
        Click("BuyItem");
        Assert.True(Shown("StoreCongratulationDialog"));
        // The 1000 seeded cash is spent in full, and the PlayerPrefs flag of 1 marks the rack as
        // unlocked.
        Assert.Equal(0, StocksManager.Instance.GetCash());
        Assert.Equal(1, PlayerPrefs.GetInt("vegetables-rack"));
        Click("Continue");
        Wait(1);
        Assert.True(Shown("LevelObjectiveAfterTutorial"));
        PlayThrough();

        ToCheckout(3);
        // Replaying level 3 skips the store, and the first child under RacksHandler stays
        // inactive.
        Assert.False(Shown("ItemsStore"));
        Assert.False(Kit.Named("RacksHandler").transform.GetChild(0).gameObject.activeSelf);

        ToCheckout(4, ("TotalCash", 1500), ("TotalGold", 15));
        Assert.True(Shown("MachineSelectionBg"));
        Click("BuyItem");
        // Buying the card machine brings the unlocked machine count to 2.
        Assert.Equal(2, GameManager.Instance.GetUnlockedMachines());
        Assert.Equal(1, PlayerPrefs.GetInt("credit-card-machine"));

        ToCheckout(5);
        Click("fruits-rack");
        Click("BuyItem");
        Assert.True(Shown("NotEnoughCoinsDialog"));
        Click("ShowCoinStore");
        Assert.True(Shown("CoinsStore"));
        // The Click and Wait outputs are joined because the scene-load message may come during the
        // wait.
        Assert.Contains("scene loaded: LevelSelection", Click("HideCoinStore") + Wait(1));
        // The map shows nothing of the store, and a level plays on in the same run.
        Assert.DoesNotContain("Not enough", Player.Show());
        FromMap(2);
        PlayThrough();
    }

    [Fact]
    public void J31_TheCoinStoreSellsPacksThroughBillingAndGivesGoldForAVideo()
    {
        ToCheckout(2);
        Click("Start");
        Wait(3);
        Click("CoinsButton");
        Assert.True(Shown("CoinsStore"));
        Assert.Equal(0, Time.timeScale);
        Assert.Contains("billing asked: cash_register_premiumoffer", Click("BuyCoinsPremiumOffer"));
        Assert.Equal(0, StocksManager.Instance.GetCash());
        StoreInventory.PayPendingPurchase();
        // The premium pack grants 100000 cash and 200 gold only after payment.
        Assert.Equal(100000, StocksManager.Instance.GetCash());
        Assert.Equal(200, StocksManager.Instance.GetGold());
        Assert.False(Shown("CoinsStore"));
        Assert.True(Shown("GamePlayHeader"));
        Assert.Equal(1, Time.timeScale);

        Click("CoinsButton");
        Click("EarnCoins");
        // Watching a video adds 1 gold and closes the store.
        Assert.Equal(201, StocksManager.Instance.GetGold());
        Assert.False(Shown("CoinsStore"));

        Click("CoinsButton");
        Click("EarnCoins");
        // A second EarnCoins shows NoInternetText instead, and it hides itself within 1.1 seconds.
        Assert.True(Shown("NoInternetText"));
        Wait(1.1f);
        Assert.False(Shown("NoInternetText"));
        Click("HideCoinStore");
        Assert.False(Shown("CoinsStore"));
        Assert.Equal(1, Time.timeScale);
    }
}
