/*
 * Checks the main menu from a first launch. The first run stores 0 for the tutorial and ads keys,
 * and an interstitial is asked only from the second launch. Play goes through the loading screen
 * to the map, and the sound setting survives relaunches. The back key asks before quitting, and
 * the two store buttons open their pages.
 */
using GamePlayer;
using UnityEngine;
using Xunit;

public class MainMenuTests : Play
{
    [Fact]
    public void J1_FirstRunKeysThenAnInterstitialFromTheSecondVisit()
    {
        Wait(2);
        // A default of -1 tells a stored 0 apart from a key that was never written.
        Assert.Equal(0, PlayerPrefs.GetInt("POSTutorial", -1));
        Assert.Equal(0, PlayerPrefs.GetInt("RestockItemTutorialStatus", -1));
        Assert.Equal(0, PlayerPrefs.GetInt("ShouldShowAds", -1));
        Assert.Contains("Play", Kit.Named("Play").GetComponent<Animation>().played);
        Assert.Equal("2D/MainMenu/mm_sound-on", Kit.Named("Sound").GetComponent<UnityEngine.UI.Image>().overrideSprite.name);
        Assert.Equal(0, OZAnalytics.Current.Count("ShowAdMobInterstitialAd"));

        Player.Launch();
        Wait(2);
        Assert.Equal(1, OZAnalytics.Current.Count("ShowAdMobInterstitialAd"));
    }

    [Fact]
    public void J2_PlayLoadsTheMapThroughTheLoaderWhoseBarFollows()
    {
        Wait(2);
        Click("Play");
        Assert.True(Shown("LoadingScreen"));
        Assert.True(Kit.Named("ProgressBar").GetComponent<UnityEngine.UI.Image>().fillAmount > 0.5f);
        // The marker sits at 0.9 of a 600-wide track starting at -300, so -300 + 540 = 240,
        // compared to one decimal place.
        Assert.Equal(-300 + 600 * 0.9f, Kit.Named("Marker").transform.localPosition.x, 1);
        Wait(1);
        Assert.Equal("LevelSelection", Engine.loadedScene);
    }

    [Fact]
    public void J3_SoundOffSilencesEverySoundAndIsKeptAcrossLaunches()
    {
        Wait(2);
        Click("Sound");
        Assert.False(Shown("SoundsManager"));
        Assert.Equal("2D/MainMenu/mm_sound-off", Kit.Named("Sound").GetComponent<UnityEngine.UI.Image>().overrideSprite.name);

        Player.Launch();
        Wait(2);
        Assert.Equal("2D/MainMenu/mm_sound-off", Kit.Named("Sound").GetComponent<UnityEngine.UI.Image>().overrideSprite.name);
        // With sound off, no music or effect object shows on the menu, on Play, or in the next
        // scene.
        Assert.False(Shown("mmBGM"));
        Click("Play");
        Assert.False(Shown("playSFX"));
        Wait(1);
        Assert.False(Shown("ssBGM"));

        Player.Launch();
        Wait(2);
        Click("Sound");
        Assert.True(Shown("mmBGM"));
        Assert.Equal(1, PlayerPrefs.GetInt("SoundEnabled"));
    }

    [Fact]
    public void J4_TheBackKeyAsksBeforeQuitting()
    {
        Wait(2);
        Key();
        Assert.True(Shown("ExitDialog"));
        Click("No");
        Assert.False(Shown("ExitDialog"));
        // No leaves quitRequested false, while the second back key followed by Yes quits.
        Assert.False(Application.quitRequested);
        Key();
        Assert.Contains("quit", Click("Yes"));
    }

    [Fact]
    public void J5_RateUsAndMoreFunOpenTheStorePages()
    {
        Wait(2);
        Click("RateUs");
        Click("MoreFun");
        Assert.Equal(2, Application.openedURLs.Count);
        Assert.Contains("details?id=", Application.openedURLs[0]);
        Assert.Contains("developer?id=", Application.openedURLs[1]);
    }
}
