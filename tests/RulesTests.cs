/*
 * Checks that unlock counts keep the highest value given, so 5 then 3 leaves 5, and that a cash or
 * gold spend above the balance is refused, while one equal to it empties it to 0.
 */
using Xunit;

public class RulesTests : Play
{
    [Fact]
    public void UnlockedLevelsAndMachinesOnlyGrow()
    {
        ToMap();
        GameManager gm = GameManager.Instance;
        gm.UpdateLevels(5);
        gm.UpdateLevels(3);
        Assert.Equal(5, gm.GetUnlockedLevels());
        gm.UpdateMachines(2);
        gm.UpdateMachines(1);
        Assert.Equal(2, gm.GetUnlockedMachines());
    }

    [Fact]
    public void SpendingMoreThanTheBalanceIsRefused()
    {
        ToMap();
        StocksManager s = StocksManager.Instance;
        LevelSelection.Instance.isOnMachineSelection = true;
        s.UpdateCash(100, true);
        s.UpdateCash(101, false);
        Assert.Equal(100, s.GetCash());
        s.UpdateCash(100, false);
        Assert.Equal(0, s.GetCash());
        s.UpdateGold(5, true);
        s.UpdateGold(6, false);
        Assert.Equal(5, s.GetGold());
    }
}
