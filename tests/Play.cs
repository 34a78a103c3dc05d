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
        Relaunch(keys.Concat(new[] { ("LockedLevels", level), ("CurrentLevel", level) }).ToArray());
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
