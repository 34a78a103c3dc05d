/*
 * Drives the level map and machine selection from saved progress. It checks which levels and
 * machines show as open, the character and trolley walking to levels, and camera dragging. It also
 * covers the rewarded-video and offer dialogs with the gold and billing they pay out, the POS
 * machine purchase, and where Next leads. The other classes check the rate-us dialog after level
 * 1, the turn order of offers, and the one video offer per level. Purchases only pay out once
 * StoreInventory.PayPendingPurchase is called.
 */
using GamePlayer;
using Soomla.Store;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MapTests : Play
{
    static string Text(string name) { return Kit.Named(name).GetComponent<Text>().text; }
    /// <summary>
    /// Level n's button is child n - 1 of Levels, and an active second child marks the level
    /// locked.
    /// </summary>
    static bool Locked(int level) { return Kit.Named("Levels").transform.GetChild(level - 1).GetChild(1).gameObject.activeSelf; }

    [Fact]
    public void J6_TheMapShowsWhatIsUnlockedAndTheCharacterWalksToTheNewLevel()
    {
        // LockedLevels 12 leaves level 12 open and 13 locked. With CurrentLevel 11, the character
        // walks on to level 12 within the 6 seconds waited.
        Relaunch(("LockedLevels", 12), ("CurrentLevel", 11), ("LockedMachines", 2), ("PreviousUnlockedLevel", 11));
        ToMap();
        Assert.False(Locked(12));
        Assert.True(Locked(13));
        Assert.Contains("buttons: 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13 (locked), ", Player.Show());
        Transform machines = Kit.Named("Machines").transform;
        // With LockedMachines 2, machine index 1 has its first child hidden and index 2 has it
        // shown.
        Assert.False(machines.GetChild(1).GetChild(0).gameObject.activeSelf);
        Assert.True(machines.GetChild(2).GetChild(0).gameObject.activeSelf);
        Wait(6);
        Assert.Equal(12, GameManager.Instance.GetCurrentLevel());
        Assert.Equal(Kit.Named("Point12").transform.position.x, Kit.Named("Character").transform.position.x, 0);
        Assert.True(Shown("SelectLevel"));
        Assert.Equal(-1000, Kit.Named("MapPage").transform.localPosition.x, 0);

        // A drag scrolls the camera, never past the map's ends.
        Input.mouseDown = true;
        Input.mousePosition = new Vector3(0, 0, 0);
        // mouseDown is set on one step and mouseHeld with the moved pointer on the next, so the
        // press and the move come on separate steps.
        Engine.Step();
        Input.mouseHeld = true;
        Input.mousePosition = new Vector3(-100000, 0, 0);
        Engine.Step();
        // A drag far past either end clamps the camera, to MapEnd's x one way and to 0 the other.
        Assert.Equal(Kit.Named("MapEnd").transform.localPosition.x, Camera.main.transform.localPosition.x);
        Input.mousePosition = new Vector3(100000, 0, 0);
        Engine.Step();
        Input.mouseHeld = false;
        Assert.Equal(0, Camera.main.transform.localPosition.x);
    }

    [Fact]
    public void J7_AnUnlockedLevelMovesTheTrolleyThenOffersAVideoALockedOneIgnoresTheTouch()
    {
        Relaunch(("LockedLevels", 3), ("CurrentLevel", 3));
        ToMap();
        Wait(3);
        // Level 5 is past the unlocked 3, so touching it changes neither the dialog nor the
        // current level.
        Click("5");
        Wait(1);
        Assert.False(Shown("RewardedVideoDialog"));
        Assert.Equal(3, GameManager.Instance.GetCurrentLevel());

        Click("2");
        Assert.Equal(2, GameManager.Instance.GetCurrentLevel());
        Wait(2);
        // The trolley is at Spot2 by the time the offer shows.
        Assert.Equal(Kit.Named("Spot2").transform.position.x, Kit.Named("Trolly").transform.position.x, 0);
        Assert.True(Shown("RewardedVideoDialog"));

        // Back on the map, the level the trolley went to is touched again.
        Click("No");
        Wait(1);
        Key();
        // The trolley already stands at level 2, so the offer shows within half a second.
        Click("2");
        Wait(0.5f);
        Assert.True(Shown("RewardedVideoDialog"));
    }

    [Fact]
    public void J8_TheVideoOfferGivesOneGoldOnceAVideoClosesOrSaysThereIsNone()
    {
        Relaunch(("LockedLevels", 3), ("CurrentLevel", 3));
        ToMap();
        Key();
        Wait(1);
        ToMap();
        Click("SelectLevel");
        Wait(0.5f);
        Click("Yes");
        // Yes pays one gold, moves on to machine selection and leaves MustShowVideoDialog3 at 0.
        Assert.Equal(1, StocksManager.Instance.GetGold());
        Assert.True(Shown("MachineSelection"));
        Assert.Equal(0, PlayerPrefs.GetInt("MustShowVideoDialog3"));

        // Back from machine selection, the next level's video pays too.
        Key();
        Click("2");
        Wait(2);
        Click("Yes");
        Assert.Equal(2, StocksManager.Instance.GetGold());
        Assert.True(Shown("MachineSelection"));

        // The videos taken away: back on the map none loads, and Yes says so.
        OZAnalytics.Current.videoFills = false;
        Key();
        // The key is set back to 1 so that level 3 offers a video again.
        PlayerPrefs.SetInt("MustShowVideoDialog3", 1);
        Click("3");
        Wait(2);
        Click("Yes");
        Assert.True(Shown("NoVideoText"));
        Wait(2.5f);
        Assert.True(Shown("MachineSelection"));
        // With no video, Yes shows the notice, machine selection follows after 2.5 seconds, and
        // gold stays at 2.
        Assert.Equal(2, StocksManager.Instance.GetGold());
    }

    [Fact]
    public void J9_OffersTakeTurnsWithInterstitialsAndBuyingGoesThroughBilling()
    {
        ToMachineSelection();
        Assert.False(Shown("OfferDialog"));
        // The first visit shows an interstitial rather than an offer.
        Assert.Equal(1, OZAnalytics.Current.Count("ShowAdMobInterstitialAd"));

        Key();
        Click("SelectLevel");
        Wait(0.5f);
        Click("No");
        Wait(1);
        Assert.True(Shown("OfferDialog"));
        Assert.Equal(1, PlayerPrefs.GetInt("CallBackFunctionNo"));
        // BuyOffer only asks billing: nothing is credited and the dialog stays open until the
        // purchase is paid.
        Assert.Contains("billing asked: cash_register_starterpack", Click("BuyOffer"));
        Assert.Equal(0, StocksManager.Instance.GetCash());
        Assert.True(Shown("OfferDialog"));

        Assert.True(StoreInventory.PayPendingPurchase());
        // The starter pack pays 20000 cash and 50 gold, sets ShouldShowAds to 1, closes the dialog
        // and lets levels be touched again.
        Assert.Equal(20000, StocksManager.Instance.GetCash());
        Assert.Equal(50, StocksManager.Instance.GetGold());
        Assert.Equal(1, PlayerPrefs.GetInt("ShouldShowAds"));
        Assert.False(Shown("OfferDialog"));
        Assert.True(LevelSelection.Instance.canTouchLevel);
    }

    [Fact]
    public void J10_MachineInfoTellsWhatUnlocksEachMachine()
    {
        ToMachineSelection();
        Click("M1");
        Assert.Equal("You Have Already Unlocked This Machine.", Text("MachineInfoText"));
        Click("HideMachineInfoDialogue");
        Click("M2");
        Assert.Equal("Please Clear Level 3 To Unlock This Machine.", Text("MachineInfoText"));
        Click("M3");
        Assert.Equal("Please Clear Level 6 To Unlock This Machine.", Text("MachineInfoText"));

        Relaunch(("LockedLevels", 7), ("CurrentLevel", 7), ("ShouldShowOffer", 0));
        ToMachineSelection();
        Assert.True(Shown("POSPrompt"));
        Click("HidePOSBuyDialogue");
        Assert.True(Shown("NewStar"));
    }

    [Fact]
    public void J11_ThePOSMachineCosts3000CashAnd50GoldElseTheCoinStoreOpens()
    {
        // 2999 cash is one short of the 3000 the machine takes.
        Relaunch(("LockedLevels", 7), ("CurrentLevel", 7), ("TotalCash", 2999), ("TotalGold", 50), ("milk-bottle-rack", 1));
        ToMachineSelection();
        Click("HidePOSBuyDialogue");
        Click("NewStar");
        Click("BuyMachine");
        Assert.True(Shown("CoinStore"));
        Assert.Equal(2999, StocksManager.Instance.GetCash());
        Assert.Contains("billing asked: cash_register_discountoffer", Click("BuyCoinsSpecialOffer"));
        StoreInventory.PayPendingPurchase();
        // The discount offer adds 40000, so 2999 + 40000 = 42999; the machine then takes 3000,
        // leaving 39999.
        Assert.Equal(42999, StocksManager.Instance.GetCash());
        Assert.False(Shown("CoinStore"));

        Click("NewStar");
        Click("BuyMachine");
        Assert.True(Shown("CongratulationDialog"));
        Assert.Equal(39999, StocksManager.Instance.GetCash());
        Assert.Equal(80, StocksManager.Instance.GetGold());
        Assert.Equal(2, GameManager.Instance.GetUnlockedMachines());
        Assert.Equal(1, PlayerPrefs.GetInt("POSTutorial"));

        // Level 6, whose item the machine is, no longer offers it.
        Click("Home");
        Key();
        FromMap(6);
        // Level 6's item being the machine, its objective reports the item purchased instead of
        // offering the unlock.
        Assert.True(Shown("ItemPurchasedText"));
        Assert.False(Shown("UnlockText"));
    }

    [Fact]
    public void J12_NextOpensTheRestockScreenForLevels3To7AndTheCheckoutOtherwise()
    {
        Relaunch(("LockedLevels", 3), ("CurrentLevel", 3));
        ToMachineSelection();
        Click("Next");
        Assert.Equal("StockItems", Engine.loadedScene);

        Relaunch(("LockedLevels", 8), ("CurrentLevel", 8), ("ShouldShowOffer", 0));
        ToMachineSelection();
        // Level 8 loads GamePlay from Next instead of the restock screen.
        Assert.Contains("scene loaded: GamePlay", Click("Next") + Wait(1));
    }

    [Fact]
    public void J13_TheBackKeyLeavesMachineSelectionThenTheMap()
    {
        ToMachineSelection();
        Key();
        Assert.False(Shown("MachineSelection"));
        Assert.True(Shown("Map"));
        Key();
        // Two back keys lead from machine selection to the map, then from the map to the main
        // menu.
        Assert.Equal("MainMenu", Engine.loadedScene);
    }
}

public class RateUsTests : Play
{
    [Fact]
    public void J14_FinishingLevel1AsksForARating()
    {
        PlayLevel1();
        Click("Home");
        Wait(1);
        Assert.True(Shown("RateUsDialog"));
        Click("NoThanks");
        Assert.False(Shown("RateUsDialog"));

        // In the same run: level 1 again from the map.
        FromMap(1);
        ServeLevel1();
        Click("Home");
        Wait(1);
        // The second finish asks again, and RateUs opens a page and hides the dialog.
        Assert.Contains("url opened", Click("RateUs"));
        Assert.False(Shown("RateUsDialog"));
    }
}

public class MapRulesTests : Play
{
    [Fact]
    public void TheMapOpensAtTheLastLevel()
    {
        Relaunch(("LockedLevels", 30), ("CurrentLevel", 30));
        ToMap();
        // Opening the map at level 30 logs no error and shows no video notice.
        Assert.Empty(Engine.errors);
        Assert.False(Shown("NoVideoText"));
    }

    [Fact]
    public void OffersRotateStarterTwicePremiumTwiceThenDiscount()
    {
        ToMap();
        var shown = new System.Collections.Generic.List<int>();
        for (int visit = 0; visit < 12; visit++)
        {
            Click("SelectLevel");
            Wait(0.5f);
            Click("No");
            Wait(1);
            // The offer shows on every second visit, and 6 interstitials are asked over the 12
            // visits.
            Assert.Equal(visit % 2 == 1, Shown("OfferDialog"));
            if (Shown("OfferDialog")) shown.Add(PlayerPrefs.GetInt("CallBackFunctionNo"));
            Click("HideOffer");
            Key();
        }
        // The offer numbers run 1 twice, 3 twice, then 2, then 1 again; 1 is the starter pack that
        // J9 buys.
        Assert.Equal(new[] { 1, 1, 3, 3, 2, 1 }, shown);
        Assert.Equal(6, OZAnalytics.Current.Count("ShowAdMobInterstitialAd"));
    }

    [Fact]
    public void TheVideoOfferIsMadeOncePerLevel()
    {
        Relaunch(("LockedLevels", 2), ("CurrentLevel", 2));
        ToMap();
        Click("SelectLevel");
        Wait(0.5f);
        Click("Yes");
        Key();
        Wait(1);
        Click("SelectLevel");
        Wait(0.5f);
        // With level 2's offer already taken once, SelectLevel goes straight on to machine
        // selection.
        Assert.False(Shown("RewardedVideoDialog"));
        Wait(1);
        Assert.True(Shown("MachineSelection"));

        Key();
        Wait(1);
        Click("1");
        Wait(2);
        // Level 1 has not had its offer yet, so it still makes one.
        Assert.True(Shown("RewardedVideoDialog"));
    }
}
