/*
 * Follows the daily bonus button across launches. It stays hidden at level 2 and shows from level
 * 3, where it plays the dailyBonus[0] objective with the card machine locker and store dialog
 * hidden. Leaving through Home clears its status and hides the button. It comes back once the
 * saved LastPlayDate is more than a day old, and quitting resets the play flag.
 */
using System;
using GamePlayer;
using UnityEngine;
using Xunit;

public class DailyBonusTests : Play
{
    [Fact]
    public void J15_TheBonusButtonShowsOnceADayAndPlaysTheBonusLevel()
    {
        Relaunch(("LockedLevels", 2), ("CurrentLevel", 2));
        ToMap();
        Assert.False(Shown("DailyBonus"));

        Relaunch(("LockedLevels", 3), ("CurrentLevel", 3));
        ToMap();
        Assert.True(Shown("DailyBonus"));
        // Level 1 chosen first, then back: the bonus plays under its own rules all the same.
        Click("1");
        Wait(2);
        Click("No");
        Wait(1);
        Key();
        Assert.Contains("scene loaded: GamePlay", Click("DailyBonus") + Wait(1));
        Assert.Equal(1, DailyBonusHandler.Instance.GetDailyBonusStatus());
        Wait(1);
        Assert.True(Shown("DailyBonusLevelObjective"));
        Assert.Same(GameManager.Instance.dailyBonus[0], GameManager.Instance.levelObj);
        Assert.False(Shown("CardMachineLocker"));
        Assert.False(Shown("StoreDialog"));

        Click("Start");
        Wait(3);
        Assert.True(Shown("ItemScanner"));
        ServeCustomer();
        Assert.Equal("1", Kit.Named("CurrentCustomer").GetComponent<UnityEngine.UI.Text>().text);
        Click("PauseButton");
        Click("Home");
        Wait(1);
        Assert.Equal("LevelSelection", Engine.loadedScene);
        Assert.Equal(0, DailyBonusHandler.Instance.GetDailyBonusStatus());
        Assert.False(Shown("DailyBonus"));

        // The date is one day and one minute back, so the last play lies just past a day ago.
        PlayerPrefs.SetString("LastPlayDate", DateTime.Now.AddDays(-1).AddMinutes(-1).ToString());
        Relaunch();
        ToMap();
        Assert.True(Shown("DailyBonus"));
        Click("DailyBonus");
        // Quitting with the bonus selected leaves PlayDailyBonus at 0.
        Player.Run("quit");
        Assert.Equal(0, PlayerPrefs.GetInt("PlayDailyBonus"));
    }
}
