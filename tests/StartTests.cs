/*
 * Starts a fresh Game per test, drives it with text commands (taps at screen points, quit, wait),
 * then checks what it shows, what it logged and what it saved to its data folder. Each test
 * disposes its Game through using.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void TheIntroFilmPlaysThenHomeShowsItsPageAndMenu()
    {
        using var game = new Game();
        Assert.Contains("Handheld.PlayFullScreenMovie: TASM_Intro.mov", game.Log);
        Assert.True(game.Shows("Home/bkgHome"));
        Assert.True(game.Shows("Home/imgLogo"));
        Assert.True(game.Shows("Home/btnHomeSel"));
        // Any log line starting with Error or Warning fails the startup test.
        Assert.DoesNotContain(game.Log, l => l.StartsWith("Error") || l.StartsWith("Warning"));
    }

    /// <summary>
    /// Each row pairs a tap point with the page title and tab highlight it should bring up.
    /// </summary>
    [Theory]
    [InlineData("248 445", "Mission/txtMissionTitle", "Home/btnMissionSel")]
    [InlineData("610 445", "MovieInfo/txtMovieTitle", "Home/btnMovieSel")]
    [InlineData("752 445", "Setting/txtSettingTitle", "Home/btnSettingSel")]
    public void EachMenuTabSwitchesPageHighlightsItselfAndClicks(string point, string page, string tab)
    {
        using var game = new Game();
        game.Do("tap " + point);
        Assert.True(game.Shows(page));
        Assert.True(game.Shows(tab));
        Assert.False(game.Shows("Home/btnHomeSel"));
        Assert.Contains("AudioSource.Play: Audio/Click_Opt6", game.Log);
        // Tapping the home tab afterwards must restore the home page and its highlight.
        game.Do("tap 104 445");
        Assert.True(game.Shows("Home/bkgHome"));
        Assert.True(game.Shows("Home/btnHomeSel"));
    }

    [Fact]
    public void AFreshDataFolderStartsWithEveryBadgeLockedAndSavesIt()
    {
        using var game = new Game();
        Assert.All(Root.singletonRef.badgeStates.Take(13), b => Assert.True(b.isLock));
        string prefs = File.ReadAllText(Path.Combine(game.Data, "PlayerPrefs.txt"));
        // Expects marker0=1 through marker12=1 in the saved file.
        for (int i = 0; i < 13; i++) Assert.Contains("marker" + i + "=1", prefs);
    }

    [Fact]
    public void QuitEndsThePlayer()
    {
        using var game = new Game();
        game.Do("quit");
        Assert.True(Engine.QuitRequested);
        int frame = Time.frameCount;
        game.Do("wait 1");
        // The frame count must not advance across the wait, so no frames run after quit.
        Assert.Equal(frame, Time.frameCount);
    }
}
