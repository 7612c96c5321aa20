/*
 * Exercises the AR page end to end. Each test boots a Game and walks Home, then Start, then
 * Continue through OnAR. It then feeds marker found and lost, tap, wait, camera and key commands.
 * The checks read the screen dump, the engine log and the shared Root, STATIC and GLOBAL state. At
 * turns a scene point into tap coordinates, Unlocked reads a badge's lock by its number, and
 * Playing pulls a model's current clip out of the screen lines. All three read static state, so
 * the tests rely on Game resetting it and on parallel runs being switched off.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class ARTests
{
    /// <summary>
    /// The first Start of a fresh Game opens the instructions, so Continue is the tap that actually
    /// reaches the AR page. The caller owns the returned Game and must dispose it so the log checks
    /// in Dispose run.
    /// </summary>
    internal static Game OnAR(string screen = "854x480")
    {
        var game = new Game(screen);
        game.TapOn("Home/btnStart");
        game.TapOn("Home/btnContinue");
        return game;
    }

    /// <summary>Where a point of the scene shows on screen (origin top-left), through the AR camera.</summary>
    internal static string At(Vector3 world)
    {
        // WorldToScreenPoint measures y from the bottom, and subtracting it from Screen.height
        // flips it to the tap command's origin. For example, p.y 100 on a 480-high screen gives
        // 380.
        Vector3 p = Camera.main.WorldToScreenPoint(world);
        return $"{p.x} {Screen.height - p.y}";
    }

    /// <summary>
    /// Badge numbers start at 1 while badgeStates is indexed from 0, so badge 1 reads element 0.
    /// </summary>
    internal static bool Unlocked(int badge) => !Root.singletonRef.badgeStates[badge - 1].isLock;

    /// <summary>
    /// Model lines look like "model &lt;name&gt; &lt;object&gt;:&lt;clip&gt;", and the text after
    /// the last colon is the clip. The space after the name keeps "hero" from matching "hero10".
    /// The result is null when no such model is on screen.
    /// </summary>
    internal static string Playing(Game game, string model) =>
        game.Screen().Where(l => l.StartsWith("model " + model + " ")).Select(l => l.Split(':').Last()).FirstOrDefault();

    /// <summary>
    /// Each row gives the marker, its badge, the hint expected once found and the commands that
    /// finish the scene. Scene 7 has a null hint and needs no tap. The point 427 240 is the centre
    /// of the default 854x480 screen.
    /// </summary>
    [Theory]
    [InlineData("001_Marker1", 1, "txtTap1", "tap 427 240", "wait 2")]
    [InlineData("002_Marker2", 2, "txtTap2", "wait 2", "tap 427 240", "wait 3")]
    [InlineData("003_Marker3", 3, "txtTap3", "tap 427 240", "wait 4")]
    [InlineData("004_Marker4", 4, "txtTap4", "tap 427 240", "wait 2")]
    [InlineData("005_Marker5", 5, "txtTap5", "wait 2", "tap 427 240", "wait 3")]
    [InlineData("006_Marker6", 6, "txtTap6", "wait 2.5", "tap 427 240", "wait 2")]
    [InlineData("007_Marker7", 7, null, "wait 3")]
    [InlineData("008_Marker8", 8, "txtTap8", "wait 2", "tap 427 240", "wait 3")]
    public void EachSceneOneToEightPlaysAndUnlocksItsBadge(string marker, int badge, string hint, params string[] taps)
    {
        using var game = OnAR();
        Assert.True(game.Shows("AR/txtSearch"));
        // The 2-second wait lets the scene start before the search text is checked gone.
        game.Do("found " + marker, "wait 2");
        Assert.False(game.Shows("AR/txtSearch"));
        if (hint != null) Assert.True(game.Shows("AR/" + hint));
        // Checked before the taps, so the later check proves that the taps themselves unlocked the
        // badge.
        Assert.False(Unlocked(badge));
        game.Do(taps);
        Assert.True(Unlocked(badge));
        Assert.Contains("AudioSource.Play: Audio/TASM_AR_Unlock", game.Log);
        Assert.True(game.Shows($"AR/Badge {badge} copy"));
        Assert.True(game.Shows($"AR/ar_txt{badge}"));
        Assert.True(game.Shows("AR/btnFacebook"));
        // After lost, no model line may remain. Lines containing "web" are left out of the check.
        game.Do("lost " + marker);
        Assert.Equal(new string[0], game.Screen().Where(l => l.StartsWith("model") && !l.Contains("web")));
    }

    [Fact]
    public void SceneNineTurnsRunsAndAttacksTheTappedEnemy()
    {
        using var game = OnAR();
        game.Do("found 009_Marker9_v01", "wait 1.5");
        Assert.True(game.Shows("AR/txtTap9"));
        // First throws if no enemy has z above zero. The tap aims 0.3 units above the chosen
        // enemy's origin.
        GameObject enemy = GameObject.FindGameObjectsWithTag("enemy1").First(e => e.transform.position.z > 0);
        game.Do("tap " + At(enemy.transform.position + new Vector3(0, 0.3f, 0)), "wait 0.2");
        Assert.Contains(game.Screen(), l => l.StartsWith("model marker9spiderman") && l.EndsWith(":Run"));
        // The yaw is read once the run has begun and compared 3 seconds later, rounded to one
        // decimal place, so the hero must have turned in between.
        Transform hero = GameObject.Find("marker9spiderman(Clone)").transform;
        float yaw = hero.localEulerAngles.y;
        game.Do("wait 3");
        Assert.True(Unlocked(9));
        Assert.NotEqual(yaw, hero.localEulerAngles.y, 1);
    }

    [Fact]
    public void SceneNineSpawnsEachOfTheFiveEnemyTypesOnceACycle()
    {
        using var game = OnAR();
        game.Do("found 009_Marker9_v01", "wait 1.5");
        var types = new System.Collections.Generic.HashSet<string>();
        // See keeps the digit that follows "9_" in lines naming a "9_<digit>_Enemy_" object. Lines
        // without a match give an empty group value, which is dropped.
        void See() => types.UnionWith(game.Screen().Select(l => Regex.Match(l, @"9_(\d)_Enemy_").Groups[1].Value).Where(v => v != ""));
        See();
        // Only two enemy types are on screen when the scene starts.
        Assert.Equal(2, types.Count);
        // Three attacks on a live enemy, each followed by 4.5 s for the next spawn, must bring the
        // distinct count to all five types.
        for (int i = 0; i < 3; i++)
        {
            GameObject enemy = GameObject.FindGameObjectsWithTag("enemy1").First(e => e.transform.position.z > 0);
            game.Do("tap " + At(enemy.transform.position + new Vector3(0, 0.3f, 0)), "wait 4.5");
            See();
        }
        Assert.Equal(5, types.Count);
    }
}

public class ARSceneTests
{
    [Fact]
    public void SceneTenClimbsAndTurnsWithTheCamera()
    {
        using var game = ARTests.OnAR();
        game.Do("found 010_Marker10_Poster_v01", "wait 2.5");
        // Tour is the clip before the camera moves.
        Assert.Equal("Tour", ARTests.Playing(game, "hero10"));
        Assert.True(game.Shows("AR/txtTap10"));
        // The camera command places the AR camera in the scene. At x 3 the hero plays a clip
        // containing "Left", and at x -3 one containing "Right".
        game.Do("camera 3 3 -6");
        Assert.Contains("Left", ARTests.Playing(game, "hero10"));
        game.Do("camera -3 3 -6");
        Assert.Contains("Right", ARTests.Playing(game, "hero10"));
        // 427 200 is 40 pixels above the centre of 854x480. The tap switches hero10 to Climb, and
        // badge 10 unlocks 3.5 s later.
        game.Do("tap 427 200");
        Assert.Equal("Climb", ARTests.Playing(game, "hero10"));
        game.Do("wait 3.5");
        Assert.True(ARTests.Unlocked(10));
    }

    [Fact]
    public void SceneElevenSwingsAndTurnsWithTheCamera()
    {
        using var game = ARTests.OnAR();
        // The camera move shares one Do with found, so the Left turn is already playing when the
        // hint is checked.
        game.Do("found 011_Marker11_Poster_v02", "wait 2.5", "camera 3 3 -6");
        Assert.True(game.Shows("AR/txtTap11"));
        Assert.Contains("Left", ARTests.Playing(game, "hero11"));
        game.Do("tap 427 200");
        Assert.Equal("Swing", ARTests.Playing(game, "hero11"));
        // The swing starts the second part of the scene's sound.
        Assert.Contains("AudioSource.Play: Audio/TASM_AR_anim11_Part2", game.Log);
        game.Do("wait 4.5");
        Assert.True(ARTests.Unlocked(11));
    }

    [Fact]
    public void SceneTwelveClimbsAlongTheTappedWallToTheStop()
    {
        using var game = ARTests.OnAR();
        game.Do("found 012_Marker12", "wait 1");
        Assert.True(game.Shows("AR/txtTap12"));
        GameObject wall = GameObject.Find("building_wall");
        // Tapping the wall's own screen point starts the climber's move clip and a looping sound.
        // After 1.5 s more the hero must stand exactly at trigger_stop.
        game.Do("tap " + ARTests.At(wall.transform.position), "wait 0.3");
        Assert.Equal("move", ARTests.Playing(game, "climber"));
        Assert.Contains("AudioSource.Play: TASM_AR_anim12 (loop)", game.Log);
        game.Do("wait 1.5");
        Assert.Equal(GameObject.Find("trigger_stop").transform.position, GameObject.Find("spider_man_12").transform.position);
        Assert.True(ARTests.Unlocked(12));
    }

    [Fact]
    public void SceneThirteenAnswersItsScreenZonesUnderItsIndicators()
    {
        using var game = ARTests.OnAR();
        game.Do("found 013_Marker13_1", "wait 1.5");
        // Scene 13 draws five action indicators and shows the same txtTap1 hint as scene one.
        Assert.Equal(5, game.Drawn("ar_Action_Indicator").Count);
        Assert.True(game.Shows("AR/txtTap1"));
        // 800 40 lies in the top-right zone. The tap plays 13_ShootLeft and turns all five
        // indicators into their transparent form.
        game.Do("tap 800 40");
        Assert.Equal("13_ShootLeft", ARTests.Playing(game, "hero13"));
        Assert.Equal(5, game.Drawn("ar_Action_Indicator_Transparent").Count);
        game.Do("wait 3");
        Assert.True(ARTests.Unlocked(13));
        // After the unlock and a 2.5 s pause, a tap at 427 200 plays the combo.
        game.Do("wait 2.5", "tap 427 200");
        Assert.Equal("13_Combo", ARTests.Playing(game, "hero13"));
        // Losing the marker must also take the transparent indicators off the screen.
        game.Do("lost 013_Marker13_1");
        Assert.False(game.Shows("ar_Action_Indicator_Transparent"));
    }

    [Fact]
    public void LostHidesTheSceneAndStopsItsSound()
    {
        using var game = ARTests.OnAR();
        // The tap shares one Do with found and the wait, so the climber is moving before lost is
        // sent.
        game.Do("found 012_Marker12", "wait 1", "tap " + ARTests.At(GameObject.Find("building_wall").transform.position));
        Assert.NotNull(ARTests.Playing(game, "climber"));
        game.Do("lost 012_Marker12");
        // lost stops the looping scene sound that the tap started.
        Assert.Contains("AudioSource.Stop: TASM_AR_anim12", game.Log);
        Assert.DoesNotContain(game.Screen(), l => l.StartsWith("model climber"));
    }

    [Fact]
    public void ReplayPlaysAnIdleSceneAgain()
    {
        using var game = ARTests.OnAR();
        // Scene two is played through to its idle clip. Replay on the badge panel restarts it at
        // start2 and sets the two-character status back to 1.
        game.Do("found 002_Marker2", "wait 2", "tap 427 240", "wait 3");
        Assert.Equal("idle2", ARTests.Playing(game, "hero"));
        game.TapOn("Badge/btnReplay");
        Assert.Equal("start2", ARTests.Playing(game, "hero"));
        Assert.Equal(1, STATIC.two_peoples_ani_status_number);
    }

    [Fact]
    public void ABadgeAlreadyUnlockedShowsNoSecondPrompt()
    {
        using var game = ARTests.OnAR();
        // Scene 7 needs no tap, and 8 s after the find the unlock prompt is no longer on screen.
        game.Do("found 007_Marker7", "wait 3", "wait 5");
        Assert.False(game.Shows("AR/bkgUnlockPrompt"));
        // A second find of the same marker must play no second unlock sound and raise no prompt,
        // since the badge is already unlocked.
        game.Do("lost 007_Marker7", "found 007_Marker7", "wait 3");
        Assert.Equal(1, game.Count("AudioSource.Play: Audio/TASM_AR_Unlock"));
        Assert.False(game.Shows("AR/bkgUnlockPrompt"));
    }

    [Fact]
    public void TheEditorKeysDoWhatRootUpdateSays()
    {
        using var game = ARTests.OnAR();
        // Alpha1 unlocks badge 1 and Alpha9 starts scene nine with two enemies. Alpha0 starts
        // scene ten's Tour. Alpha2 then Alpha3 leave the scene-12 hero at wall_anchor_1, and
        // Alpha4 flips arPage.detectMarker.
        game.Do("key Alpha1");
        Assert.True(ARTests.Unlocked(1));
        game.Do("key Alpha9", "wait 1.2");
        Assert.Equal(2, GameObject.FindGameObjectsWithTag("enemy1").Length);
        game.Do("key Alpha0", "wait 2.5");
        Assert.True(GameObject.Find("Animation_10_2").animation.IsPlaying("Tour"));
        game.Do("key Alpha2", "key Alpha3");
        Assert.Equal(GameObject.Find("wall_anchor_1").transform.position, GameObject.Find("spider_man_12").transform.position);
        bool seen = Root.singletonRef.arPage.detectMarker;
        game.Do("key Alpha4");
        Assert.NotEqual(seen, Root.singletonRef.arPage.detectMarker);
    }

    [Fact]
    public void RestartDatasetSwitchesTheDataSetOffThenOnAgain()
    {
        using var game = ARTests.OnAR();
        // Right after restart_dataset a find reports nothing. After 0.2 s the data set is active
        // again and the same marker unlocks badge 7.
        GLOBAL.pre_global.restart_dataset();
        game.Do("found 007_Marker7");
        Assert.Contains("AR camera stopped or no data set active: nothing reported", game.Log);
        game.Do("wait 0.2", "found 007_Marker7", "wait 3");
        Assert.True(ARTests.Unlocked(7));
    }

    [Fact]
    public void ATapWithNoMarkerSeenFocusesTheCamera()
    {
        using var game = ARTests.OnAR();
        // With no marker found, a tap sends an autofocus request rather than a scene action.
        game.Do("tap 427 200");
        Assert.Contains("CameraDevice: focus mode FOCUS_MODE_TRIGGERAUTO", game.Log);
    }

    [Fact]
    public void AMarkerCorrectsItsScaleToUniform()
    {
        using var game = ARTests.OnAR();
        Transform target = GameObject.Find("ImageTarget1").transform;
        // A non-uniform (1, 2, 1) must be made uniform within 0.1 s, and here the test expects the
        // y value of 2 on all three axes.
        target.localScale = new Vector3(1, 2, 1);
        game.Do("wait 0.1");
        Assert.Equal(new Vector3(2, 2, 2), target.localScale);
    }
}

public class ARRuleTests
{
    [Fact]
    public void ATapDuringTheTwoCharacterStartAttacksAsSoonAsItEnds()
    {
        using var game = ARTests.OnAR();
        // The tap shares one Do with found, so it lands during the two-character start. Status 12
        // holds the pending attack, which plays once the start ends 1.5 s later.
        game.Do("found 005_Marker5", "tap 427 240");
        Assert.Equal(12, STATIC.two_peoples_ani_status_number);
        game.Do("wait 1.5");
        Assert.Equal("attack5", ARTests.Playing(game, "hero"));
    }

    [Fact]
    public void WithoutATapTheTwoCharacterSceneWaitsInPreIdleThenOneSceneTapAttacks()
    {
        using var game = ARTests.OnAR();
        // With no tap for 4 s, the scene settles in status 2 and pre_idle8 without unlocking the
        // badge.
        game.Do("found 008_Marker8", "wait 4");
        Assert.Equal(2, STATIC.two_peoples_ani_status_number);
        Assert.Equal("pre_idle8", ARTests.Playing(game, "hero"));
        Assert.False(ARTests.Unlocked(8));
        // 750 345 is not taken as a scene tap, so the clip stays pre_idle8.
        game.Do("tap 750 345");
        Assert.Equal("pre_idle8", ARTests.Playing(game, "hero"));
        // A two-point tap counts as one scene tap. It plays the scene-8 voice exactly once and
        // unlocks badge 8.
        game.Do("tap 400 240 460 240", "wait 3");
        Assert.Equal(1, game.Count("AudioSource.Play: Audio/TASM_Spidey_8"));
        Assert.True(ARTests.Unlocked(8));
    }

    /// <summary>
    /// Each row is a screen size, a point and whether both checks accept it. Only the screen
    /// centres (400 240 and 640 360) are accepted.
    /// </summary>
    [Theory]
    [InlineData("800x480", 400, 50, false)]
    [InlineData("800x480", 750, 450, false)]
    [InlineData("800x480", 700, 130, false)]
    [InlineData("800x480", 400, 240, true)]
    [InlineData("1280x720", 640, 150, false)]
    [InlineData("1280x720", 1200, 700, false)]
    [InlineData("1280x720", 1100, 200, false)]
    [InlineData("1280x720", 640, 360, true)]
    public void TapsOverTheButtonsAreNotSceneTaps(string screen, float x, float y, bool valid)
    {
        using var game = new Game(screen);
        // isTouchValid and check_touch_point must agree on every row.
        Assert.Equal(valid, GLOBAL.pre_global.isTouchValid(x, y));
        Assert.Equal(valid, GLOBAL.pre_global.check_touch_point(x, y));
    }

    [Fact]
    public void OnlySceneThreeShowsTheWebMesh()
    {
        using var game = ARTests.OnAR();
        game.Do("found 003_Marker3");
        // Only scene three's start shows the Web_MD model. After lost and a switch to scene two it
        // must be gone while hero plays start2.
        Assert.Contains("model Web_MD spider_man_and_enemy:start3", game.Screen());
        game.Do("lost 003_Marker3", "found 002_Marker2");
        Assert.DoesNotContain(game.Screen(), l => l.StartsWith("model Web_MD"));
        Assert.Contains("model hero spider_man_and_enemy:start2", game.Screen());
    }

    [Fact]
    public void SceneOneAlwaysShootsFromTheRightAndOnlyFromIdle()
    {
        using var game = ARTests.OnAR();
        game.Do("found 001_Marker1");
        // Although web_left_or_right is set to true, play_ani(1, 1) still plays the right-hand
        // attack.
        STATIC.web_left_or_right = true;
        STATIC.play_ani(1, 1);
        Assert.Equal("attack1_R", ARTests.Playing(game, "body1"));
        game.Do("wait 0.5");
        // While scene one is attacking, a second play_ani must add no web, since it only shoots
        // from idle.
        int webs = STATIC.get_webs_count();
        STATIC.play_ani(1, 1);
        game.Do("wait 0.5");
        Assert.Equal(webs, STATIC.get_webs_count());
    }

    [Fact]
    public void GetTextGivesTheFirstEntryOrNull()
    {
        using var game = new Game();
        // getText returns the first entry for a known key, and both txtBadge3 and an unknown key
        // give null.
        Assert.Equal("Target Practice", Root.singletonRef.textTable.getText("txtBadge1"));
        Assert.Null(Root.singletonRef.textTable.getText("txtBadge3"));
        Assert.Null(Root.singletonRef.textTable.getText("nothing"));
    }

    [Fact]
    public void AnUnlockedBadgeShowsOnMissionsAndAfterARestart()
    {
        string data;
        using (var game = ARTests.OnAR())
        {
            data = game.Data;
            // After badge 7 unlocks, Missions shows 7 locks among the 8 badges on its first page.
            game.Do("found 007_Marker7", "wait 3", "lost 007_Marker7");
            game.TapOn("Home/btnMission");
            Assert.Equal(7, game.Drawn("Badge/imgLock").Count);
        }
        // A second Game booted on the same data folder must read the unlock back, leaving 12 of
        // the 13 badges locked.
        using (var game = new Game(data: data))
        {
            Assert.True(ARTests.Unlocked(7));
            Assert.Equal(12, Root.singletonRef.badgeStates.Take(13).Count(b => b.isLock));
        }
    }
}
