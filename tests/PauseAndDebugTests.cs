/*
 * Covers pausing and resuming, the debug page hidden on Missions, unlocks made by
 * initPlayerPrefs(false) surviving a restart, and gotoBadgePage showing the selected badge.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PauseAndDebugTests
{
    [Fact]
    public void PauseStopsTheSoundAndResumeWaitsForATap()
    {
        using var game = new Game();
        Assert.False(game.Shows("imgReactivate"));
        game.TapOn("Home/btnMission");
        // pause stops the click sound from the Missions tap.
        game.Do("pause");
        Assert.Contains("AudioSource.Stop: Audio/Click_Opt6", game.Log);
        game.Do("resume");
        // After resume, the imgReactivate overlay stays until a tap clears it, and only then do
        // buttons respond again.
        Assert.True(game.Shows("imgReactivate"));
        game.Do("tap 400 200");
        Assert.False(game.Shows("imgReactivate"));
        game.TapOn("Home/btnSetting");
        Assert.True(game.Shows("Setting/txtSettingTitle"));
    }

    [Fact]
    public void ATwoFingerTapOnMissionsTogglesTheDebugPage()
    {
        using var game = new Game();
        game.TapOn("Home/btnMission");
        // A two-finger tap near the top of Missions shows the Debug button, and a second one hides
        // it again.
        game.Do("tap 400 30 450 30");
        game.TapOn("Debug");
        Assert.True(game.Shows("Lock All Badges"));
        game.TapOn("Unlock All Badges");
        Assert.All(Root.singletonRef.badgeStates.Take(13), b => Assert.False(b.isLock));
        game.TapOn("Back");
        Assert.False(game.Shows("Badge/imgLock"));
        game.TapOn("Debug");
        game.TapOn("Lock All Badges");
        game.TapOn("facebook logout");
        Assert.False(FacebookAndroid.isSessionValid());
        // The flag is cleared first so that the reset visibly sets it back, which makes Start open
        // the instructions once more.
        Root.singletonRef.isFirstTimeReadInstruction = false;
        game.TapOn("reset instruction page");
        game.TapOn("Back");
        Assert.Equal(8, game.Drawn("Badge/imgLock").Count);
        game.Do("tap 400 30 450 30");
        Assert.False(game.Shows("Debug"));
        game.TapOn("Home/btnStart");
        Assert.True(game.Shows("Instruction/txtInstructionTitle"));
    }

    [Fact]
    public void UnlockingEveryBadgeOnTheDebugPageSurvivesARestart()
    {
        string data;
        using (var game = new Game())
        {
            data = game.Data;
            // initPlayerPrefs(false) leaves all 13 badges unlocked, and a second Game on the same
            // data folder must still see them unlocked.
            Root.singletonRef.initPlayerPrefs(false);
        }
        using (var game = new Game(data: data))
            Assert.All(Root.singletonRef.badgeStates.Take(13), b => Assert.False(b.isLock));
    }

    [Fact]
    public void GotoBadgePageShowsTheSelectedBadge()
    {
        using var game = new Game();
        Root.singletonRef.selectedBadgeIndex = 4;
        // Index 4 is badge 5, and the page needs 0.1 s before it is drawn.
        Root.singletonRef.gotoBadgePage();
        game.Do("wait 0.1");
        Assert.True(game.Shows("Badge/LockUnlock/Badge 5"));
    }
}
