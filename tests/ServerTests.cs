/*
 * Checks start-up downloads and language bundles against the local StudioServer that Game starts.
 * The tests cover the loading screen during the config download and the quit popup when the
 * network or server fails. They also cover Spanish bundle art, the retry and cancel path offline,
 * and regional links outside English.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ServerTests
{
    [Fact]
    public void TheLoadingScreenCoversTheDownloadsThenHomeShows()
    {
        // toHome false skips Game's 2-second wait, so the loading screen is still up. After 0.2 s
        // the config has been read, and 1 s later the bundles are in and Home replaces it.
        using var game = new Game(toHome: false);
        game.Do("wait 0.2");
        Assert.Contains("end xml-------------------", game.Log);
        Assert.True(game.Shows("bkgLoading"));
        Assert.Single(game.Screen(), l => l.StartsWith("texture imgloading"));
        Assert.False(game.Shows("Home/bkgHome"));
        game.Do("wait 1");
        Assert.True(Root.singletonRef.hasBundleData);
        Assert.True(game.Shows("Home/bkgHome"));
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void WithNoNetworkOrNoServerThePopupOffersQuit(bool offline)
    {
        // With offline true, the server runs but the network is cut. With false, no server answers
        // on the port. Both cases must end at the popup whose Quit sets QuitRequested.
        using var game = new Game(withServer: offline, toHome: false);
        if (offline) game.Do("offline");
        game.Do("wait 1");
        Assert.True(game.Shows("downloadPopup"));
        Assert.False(game.Shows("Home/bkgHome"));
        game.TapOn("btnQuit");
        game.Do("wait 0.2");
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void AConfigTheServerAnswersWithAnErrorShowsThePopupAtOnce()
    {
        using var game = new Game(withServer: false, toHome: false);
        // A server started late on the port Game picked serves an empty new folder. The config
        // request therefore fails and the popup shows within a second.
        using var server = new StudioServer(new System.Uri(System.Environment.GetEnvironmentVariable("WWW_SERVER")).Port,
            System.IO.Directory.CreateTempSubdirectory().FullName);
        game.Do("wait 1");
        Assert.True(game.Shows("downloadPopup"));
        Assert.False(game.Shows("Home/bkgHome"));
    }

    [Fact]
    public void SpanishSwapsInTheBundlesArtAndEnglishBringsItsOwnBack()
    {
        using var game = new Game();
        game.TapOn("Home/btnSetting");
        game.TapOn("Setting/btnLanguage");
        // Spanish swaps in _es art where the bundle has it, while other buttons keep the 854x480
        // set. Picking English again restores the English title.
        game.TapOn("Language/btnLanguage2");
        Assert.True(game.Shows("Language/btnLanguage2Sel"));
        Assert.True(game.Shows("txtLanguageTitle_es"));
        game.TapOn("Language/btnLanguageBack");
        Assert.True(game.Shows("txtSettingTitle_es"));
        Assert.True(game.Shows("854x480/Setting/btnInstruction"));
        game.TapOn("Setting/btnLanguage");
        game.TapOn("Language/btnLanguage1");
        game.TapOn("Language/btnLanguageBack");
        Assert.True(game.Shows("854x480/Setting/txtSettingTitle"));
    }

    [Fact]
    public void ALanguagePickedOfflineOffersRetryAndCancel()
    {
        using var game = new Game();
        game.TapOn("Home/btnSetting");
        game.TapOn("Setting/btnLanguage");
        game.Do("offline");
        // Offline, picking language 5 offers Retry, and Cancel keeps English selected. Retry while
        // still offline shows the offer again. Only after going online does Retry run exactly one
        // more download and bring in the Spanish art.
        game.TapOn("Language/btnLanguage5");
        Assert.True(game.Shows("btnNetTry"));
        game.TapOn("btnNetCancel");
        Assert.Equal(UICommon.Language_Type.LT_English, UICommon.currentLanguageIndex);
        Assert.True(game.Shows("Language/btnLanguage1Sel"));
        game.TapOn("Language/btnLanguage2");
        game.TapOn("btnNetTry");
        Assert.True(game.Shows("btnNetTry"));
        int downloads = game.Count("begin xml");
        game.Do("online");
        game.TapOn("btnNetTry");
        game.Do("wait 1");
        Assert.Equal(downloads + 1, game.Count("begin xml"));
        Assert.False(game.Shows("btnNetTry"));
        Assert.True(game.Shows("txtLanguageTitle_es"));
    }

    [Fact]
    public void OutsideEnglishTheFilmLinksGoToTheRegionalSites()
    {
        // This path logs a warning that Dispose would otherwise fail on.
        using var game = new Game { AllowWarnings = true };
        game.TapOn("Home/btnSetting");
        game.TapOn("Setting/btnLanguage");
        game.TapOn("Language/btnLanguage5");
        game.TapOn("Home/btnMovie");
        game.TapOn("MovieInfo/btnVisitSite");
        Assert.Contains("Application.OpenURL: http://de.film-promo.example", game.Log);
        game.TapOn("Home/btnMission");
        game.TapOn("Badge/Badge 6 Normal");
        // Outside English, badge six has no sponsor buttons, and the band tap at 427 320 opens the
        // international film site.
        Assert.False(game.Shows("Badge/btnMarker6_1"));
        game.Do("tap 427 320");
        Assert.Contains("Application.OpenURL: http://www.film-site-intl.example/ar", game.Log);
    }
}
