// Test helpers: every test starts the game from an empty store, as a first launch, and drives it
// through the player the way the typed commands do.
using System.IO;
using System.Linq;
using GamePlayer;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Play : System.IDisposable
{
    /// <summary>No script threw on the way: an exception in a script is a fault even where the game goes on.</summary>
    public void Dispose() { Assert.Empty(Engine.errors); }

    protected Play()
    {
        PlayerPrefs.path = Path.Combine(Path.GetTempPath(), "cashier-tests-playerprefs");
        File.Delete(PlayerPrefs.path);
        Player.Launch();
    }

    protected static string Click(string name) { return Player.Click(name); }
    protected static string Wait(float s) { return Player.Wait(s); }
    protected static string Key() { return Player.Key("escape"); }
    protected static GameObject Find(string name) { return GameObject.Find(name); }
    protected static bool Shown(string name) { GameObject g = Kit.Named(name); return g != null && g.activeInHierarchy; }

    /// <summary>Saves the keys, then launches again: the game reads them as saved progress.</summary>
    protected static void Relaunch(params (string key, int value)[] keys)
    {
        foreach (var k in keys) PlayerPrefs.SetInt(k.key, k.value);
        PlayerPrefs.Save();
        Player.Launch();
    }

    /// <summary>From a new launch to the checkout of a level: map, select, no video, Next, objective.</summary>
    protected static void ToCheckout(int level, params (string key, int value)[] keys)
    {
        Relaunch(keys.Concat(new[] { ("LockedLevels", level), ("CurrentLevel", level), ("ShouldShowOffer", 0) }).ToArray());
        ToMap();
        FromMap(level);
    }

    /// <summary>On the map, in the same run: touch the level, no video, close an offer, Next, its restock screen.</summary>
    protected static void FromMap(int level)
    {
        // The select button waits for the character's walk to a newly unlocked level.
        for (int i = 0; i < 40 && GameManager.Instance.GetCurrentLevel() == level && !Shown("SelectLevel"); i++) Wait(0.25f);
        Click(GameManager.Instance.GetCurrentLevel() == level ? "SelectLevel" : level.ToString());
        Wait(0.5f);
        // The trolley walks to a touched level first.
        for (int i = 0; i < 40 && !Shown("RewardedVideoDialog") && !Shown("MachineSelection"); i++) Wait(0.25f);
        if (Shown("RewardedVideoDialog")) Click("No");
        Wait(1);
        if (Shown("OfferDialog")) Click("HideOffer");
        Assert.True(Shown("MachineSelection"));
        Click("Next");
        Wait(1);
        if (level >= 3 && level <= 7) Restock(level);
        Assert.Equal("GamePlay", Engine.loadedScene);
        Wait(1);
    }

    /// <summary>The restock screen: open the box, put its five items on their shelf slots, Next.</summary>
    protected static void Restock(int level)
    {
        Assert.Equal("StockItems", Engine.loadedScene);
        Click("OpenBox");
        Wait(3.5f);
        int first = level == 4 ? 5 : level == 5 ? 10 : level == 6 ? 15 : 0;
        for (int i = 1; i <= 5; i++) Drag("StockItem" + i, "Slot" + (first + i));
        Wait(2);
        Click("Next");
        Wait(1);
    }

    protected static string Drag(string name, string target) { return Player.Drag(name, target); }

    /// <summary>Level 1's one customer, the way its tutorial taps and drags: 7.50 and a cancelled 20, paid with a 10.</summary>
    protected static void PlayLevel1()
    {
        ToCheckout(1);
        ServeLevel1();
    }

    /// <summary>Level 1's tutorial customer, from its objective dialog to the level's end.</summary>
    protected static void ServeLevel1()
    {
        Click("Start");
        Wait(3);
        foreach (string k in new[] { "7", "Point", "5", "Plus" }) Click(k);
        Wait(2);
        Drag("Item", "Bag");
        Wait(3);
        foreach (string k in new[] { "2", "0", "Plus" }) Click(k);
        Wait(2);
        Drag("Item", "Bag");
        Wait(3);
        foreach (string k in new[] { "Minus", "2", "0", "Total" }) Click(k);
        Wait(1);
        Click("TapCustomer");
        Wait(1);
        OpenDrawer();
        GiveNotes();
        GiveChange();
        ToTrolley();
        Assert.True(Shown("LevelCompleted"));
    }

    /// <summary>Keys an amount on a keypad: digits, and the point key for the decimal point.</summary>
    protected static void KeyAmount(double amount, string suffix = "", string point = "Point")
    {
        foreach (char c in amount.ToString(System.Globalization.CultureInfo.InvariantCulture))
            Click(c == '.' ? point : c + suffix);
    }

    /// <summary>
    /// Serves the customer at the till the way a player does, reading what the screen asks for:
    /// each item keyed or scanned and bagged, a cancelled item taken off, then cash with change
    /// or the card, the receipts, the bag into the trolley.
    /// </summary>
    protected static void ServeCustomer()
    {
        Customer customer = ServeItems();
        if (customer.isCradAvailable) PayByCard();
        else
        {
            OpenDrawer();
            GiveNotes();
            GiveChange();
        }
        ToTrolley();
    }

    /// <summary>Each item keyed or scanned, then bagged; a cancelled item taken off; the customer tapped to pay.</summary>
    protected static Customer ServeItems()
    {
        Customer customer = CustomerController.Instance.GetCurrentCustomer();
        for (int items = 0; items < 5; items++)
        {
            Wait(2.5f);
            if (Shown("PowerUps")) Click("PowerUpBtn");
            if (!Shown("Item")) break;
            double price = ItemController.Instance.itemPrice;
            bool scanner = Shown("ItemScanner");
            if (price < 0)
            {
                if (scanner) Drag("Item", "ItemScanner");
                else { Click("Minus"); KeyAmount(-price); Click("Total"); }
                Wait(1);
                break;
            }
            if (scanner) Drag("Item", "ItemScanner");
            else { KeyAmount(price); Click("Plus"); }
            Wait(2);
            Drag("Item", "Bag");
        }
        if (CashManager.CashManagerStatesEnum == CashManager.CashManagerStates.Total) Click("Total");
        Wait(0.5f);
        Click("TapCustomer");
        Wait(0.5f);
        return customer;
    }

    /// <summary>The card into the machine, the amount, OK, both receipts back into the card container, to the customer.</summary>
    protected static void PayByCard()
    {
        Drag("CreditCard", "CreditCardMachine");
        Wait(2);
        KeyAmount(GameManager.Instance.allItemsPrice, "Cr", "DotCr");
        Click("OkCr");
        Wait(1.5f);
        Drag("CardReceipt", "CardContainer");
        Wait(1.5f);
        Drag("ItemReceipt", "CardContainer");
        Wait(0.5f);
        Drag("CardContainer", "Customer");
    }

    /// <summary>Cash received, its amount keyed, Total, the drawer opened.</summary>
    protected static void OpenDrawer()
    {
        Click("CashReceived");
        KeyAmount(CashManager.Instance.receivedNotes);
        Click("Total");
        Click("DrawerButton1");
        Wait(1.5f);
    }

    /// <summary>The customer's notes into their drawer slots.</summary>
    protected static void GiveNotes()
    {
        foreach (GameObject note in CustomerCashHandler.Instance.denominationGrid.Where(n => n.activeInHierarchy && n.GetComponent<Image>().enabled).ToList())
        {
            Drag(note.name, "Dollar-" + note.tag);
            Wait(1.2f);
        }
    }

    /// <summary>The change note by note, largest first, the receipt and the tray to the customer.</summary>
    protected static void GiveChange()
    {
        double change = CashManager.Instance.receivedNotes - GameManager.Instance.allItemsPrice;
        foreach (int note in new[] { 100, 50, 20, 10, 1 })
            for (; change >= note; change -= note) Drag("Dollar-" + note, "CashReceiver(Clone)");
        for (; change > 0; change -= 0.5) Drag("Cent-50", "CashReceiver(Clone)");
        Wait(2.5f);
        Drag("ItemReceipt", "CashReceiver(Clone)");
        Wait(0.5f);
        Drag("CashReceiver(Clone)", "Customer");
    }

    /// <summary>Start, then the level's three customers served to its end.</summary>
    protected static void PlayThrough()
    {
        Click("Start");
        for (int c = 0; c < 3; c++) ServeCustomer();
        Assert.True(Shown("LevelCompleted"));
    }

    /// <summary>The bag into the trolley; the customer leaves and the next one comes.</summary>
    protected static void ToTrolley()
    {
        Wait(2);
        Drag("Bag", "Trolly");
        Wait(4);
    }

    /// <summary>On the map, the select button: the rewarded-video offer, then No: machine selection.</summary>
    protected static void ToMachineSelection()
    {
        ToMap();
        Click("SelectLevel");
        Wait(0.5f);
        Click("No");
        Wait(1);
        Assert.True(Shown("MachineSelection"));
    }

    /// <summary>From the main menu to the level map, through Play.</summary>
    protected static void ToMap()
    {
        Wait(2);
        Click("Play");
        Wait(1);
        Assert.Equal("LevelSelection", Engine.loadedScene);
        Wait(1);
    }
}
