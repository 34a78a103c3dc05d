using GamePlayer;
using UnityEngine;
using Xunit;

public class MainMenuTests : Play
{
    [Fact]
    public void J1_FirstRunKeysThenAnInterstitialFromTheSecondVisit()
    {
        Wait(2);
        Assert.Equal(0, PlayerPrefs.GetInt("POSTutorial", -1));
        Assert.Equal(0, PlayerPrefs.GetInt("RestockItemTutorialStatus", -1));
        Assert.Equal(0, PlayerPrefs.GetInt("ShouldShowAds", -1));
        Assert.Contains("Play", Kit.Named("Play").GetComponent<Animation>().played);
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
        Assert.Equal(-300 + 600 * 0.9f, Kit.Named("Marker").transform.localPosition.x, 1);
        Wait(1);
        Assert.Equal("LevelSelection", Engine.loadedScene);
    }
}
