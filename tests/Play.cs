// Test helpers: every test starts the game from an empty store, as a first launch, and drives it
// through the player the way the typed commands do.
using System.IO;
using System.Linq;
using GamePlayer;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Play
{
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
        Click("SelectLevel");
        Wait(0.5f);
        Click("No");
        Wait(1);
        Click("Next");
        Wait(1);
        Assert.Equal("GamePlay", Engine.loadedScene);
        Wait(1);
    }

    protected static string Drag(string name, string target) { return Player.Drag(name, target); }

    /// <summary>Level 1's one customer, the way its tutorial taps and drags: 7.50 and a cancelled 20, paid with a 10.</summary>
    protected static void PlayLevel1()
    {
        ToCheckout(1);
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
        foreach (string k in new[] { "CashReceived", "1", "0", "Total" }) Click(k);
        Wait(1);
        Click("DrawerButton1");
        Wait(2);
        Drag("Denom1", "Dollar-10");
        Wait(2);
        Drag("Dollar-1", "CashReceiver(Clone)");
        Drag("Dollar-1", "CashReceiver(Clone)");
        Drag("Cent-50", "CashReceiver(Clone)");
        Wait(4);
        Drag("ItemReceipt", "CashReceiver(Clone)");
        Wait(1);
        Drag("CashReceiver(Clone)", "Customer");
        Wait(3);
        Drag("Bag", "Trolly");
        Wait(5);
        Assert.True(Shown("LevelCompleted"));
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
