/*
 * Plays level 8 from saved keys to check its shelves and restock tutorial, and level 2 for sound.
 * Shelf finds a good's shelf by its object name. Each shelf test empties stock through the stock
 * manager or by serving customers, then drives Restock, the skip dialog, gold and video, checking
 * units, sprites, gold and saved keys. Sound is judged by whether its named objects are shown.
 */
using GamePlayer;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ShelfTests : Play
{
    static ShelfItem Shelf(string good) { return Kit.Named("Shelf-" + good).GetComponent<ShelfItem>(); }

    [Fact]
    public void J32_AnEmptyShelfIsRestockedByTheTimerByGoldOrSoonerAfterAVideo()
    {
        // Both restock tutorials are marked done and gold starts at 7; the one apple unit should
        // be gone 2.5 s after Start.
        ToCheckout(8, ("RestockItemTutorialStatus", 1), ("RestockItemStatus", 1), ("cheese-rack", 1), ("TotalGold", 7));
        Shelf("apple")._InStockUnits = 1;
        Click("Start");
        Wait(2.5f);
        Assert.Equal(0, Shelf("apple")._InStockUnits);
        Assert.Equal("apple-empty", Kit.Named("Shelf-apple").transform.Find("ShelfImage").GetComponent<Image>().sprite.name);
        Assert.True(Shelf("apple")._RestockButton.gameObject.activeInHierarchy);
        Click("Restock");
        Assert.True(Shelf("apple").skipTimerDialog.activeInHierarchy);
        // Restock was pressed 2.5 s in; stock is still 0 at 59.1 s after and 3 by 60.6 s, so the
        // timer ends between.
        Wait(5.1f);
        Assert.False(Shelf("apple").skipTimerDialog.activeInHierarchy);
        Wait(54);
        Assert.Equal(0, Shelf("apple")._InStockUnits);
        Wait(1.5f);
        Assert.Equal(3, Shelf("apple")._InStockUnits);

        CustomerController.Instance._StockManagerObj.DecreaseStockItem("apple");
        CustomerController.Instance._StockManagerObj.DecreaseStockItem("apple");
        CustomerController.Instance._StockManagerObj.DecreaseStockItem("apple");
        Click("Restock");
        // Three decrements empty it again; the gold skip refills 3 units for 5 of the 7 gold,
        // leaving 2.
        Click("SkipWithGold");
        Assert.Equal(3, Shelf("apple")._InStockUnits);
        Assert.Equal(2, StocksManager.Instance.GetGold());

        // After a video the skip costs the video price that the shelf shows, until it is restocked.
        for (int i = 0; i < 3; i++) CustomerController.Instance._StockManagerObj.DecreaseStockItem("apple");
        Click("Restock");
        Click("WatchVideo");
        Assert.Equal("2", Shelf("apple").coinsText.text);
        Click("SkipWithGold");
        Assert.Equal(3, Shelf("apple")._InStockUnits);
        Assert.Equal(0, StocksManager.Instance.GetGold());
        Assert.Equal("5", Shelf("apple").coinsText.text);

        for (int i = 0; i < 3; i++) CustomerController.Instance._StockManagerObj.DecreaseStockItem("apple");
        Click("Restock");
        Click("WatchVideo");
        // After a video the timer ends within 20.5 s.
        Wait(20.5f);
        Assert.Equal(3, Shelf("apple")._InStockUnits);
    }

    [Fact]
    public void J32_TheRestockTutorialHoldsLevel8sFifthCustomer()
    {
        ToCheckout(8, ("cheese-rack", 1));
        Click("Start");
        // Without the restock keys, four served customers empty the apple shelf, the tutorial
        // saves its status and its button stays disabled for about 4 s.
        for (int c = 0; c < 4; c++) ServeCustomer();
        Assert.Equal(0, Shelf("apple")._InStockUnits);
        Assert.True(Shown("RestockTutorialBg"));
        Assert.Equal(1, PlayerPrefs.GetInt("RestockItemTutorialStatus"));
        Assert.False(Kit.Named("TutorialRestock").GetComponent<Button>().interactable);
        Wait(4.1f);
        Click("TutorialRestock");
        Assert.False(Shown("RestockTutorialBg"));
        Assert.Equal(1, PlayerPrefs.GetInt("RestockItemStatus"));
        Wait(2.5f);
        Assert.True(Shown("Item"));
        Assert.Equal("apple", ItemController.Instance.itemName);
        Assert.Equal(2, Shelf("apple")._InStockUnits);
    }
}

public class SoundTests : Play
{
    [Fact]
    public void J33_EachScreensMusicAndEffectsPlayOnlyWhileSoundIsOn()
    {
        ToCheckout(2);
        Assert.True(Shown("gpBGM"));
        Assert.False(Shown("ssBGM"));
        Click("Start");
        Wait(3);
        Click("1");
        Assert.True(Shown("touchPadSFX"));
        Assert.Contains("sounds: gpBGM", Player.Show());
        // An effect ends with its clip and plays again at the next key; the music goes on.
        Wait(1.1f);
        Assert.False(Shown("touchPadSFX"));
        Click("2");
        Assert.True(Shown("touchPadSFX") && Shown("gpBGM"));

        // With SoundEnabled at 0, menu music, gameplay music and the key effect stay hidden.
        Relaunch(("SoundEnabled", 0));
        Wait(2);
        Assert.False(Shown("mmBGM"));
        ToCheckout(2);
        Assert.False(Shown("gpBGM"));
        Click("Start");
        Wait(3);
        Click("1");
        Assert.False(Shown("touchPadSFX"));
    }
}
