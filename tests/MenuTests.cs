/*
 * Drives the menu pages at each screen size in Screens. The pages covered are start and
 * instructions, mission badges, film info, settings and language, plus the layout each device
 * picks. Each test boots a fresh Game, taps buttons by their drawn names, and checks what Shows,
 * Rect and the log report.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests
{
    /// <summary>
    /// 854x480 and 800x480 have layouts of their own, while 1280x720 uses scaled 854x480 art, as
    /// EachScreenKindPicksItsLayoutAndScale checks.
    /// </summary>
    public static TheoryData<string> Screens => new TheoryData<string> { "854x480", "800x480", "1280x720" };

    [Theory, MemberData(nameof(Screens))]
    public void StartOpensTheInstructionsFirstThenContinueGoesToAR(string screen)
    {
        using var game = new Game(screen);
        game.TapOn("Home/btnStart");
        Assert.True(game.Shows("Instruction/txtInstructionTitle"));
        Assert.True(game.Shows("Home/btnContinue"));
        // On the first start the instructions offer Continue, not Close.
        Assert.False(game.Shows("Instruction/btnInstructionClose"));
        game.TapOn("Home/btnContinue");
        Assert.True(game.Shows("AR/btnTakePhoto"));
        // After returning Home, a second Start goes straight to AR because the instructions have
        // been read.
        game.TapOn("Home/btnHome");
        game.TapOn("Home/btnStart");
        Assert.True(game.Shows("AR/btnTakePhoto"));
    }

    [Theory, MemberData(nameof(Screens))]
    public void InstructionPagesSwipeWithTheirDotsAndCloseOnceRead(string screen)
    {
        using var game = new Game(screen);
        // With the flag false, the instructions offer Close and return to Settings.
        Root.singletonRef.isFirstTimeReadInstruction = false;
        game.TapOn("Home/btnSetting");
        game.TapOn("Setting/btnInstruction");
        float w = Screen.width, y = Screen.height * 0.4f;
        float firstDot = game.Rect("Mission/imgDotSel")[0];
        // A leftward drag across 60% of the width moves to page two. The selected dot moves right,
        // and page 2's x must reach 0, checked as x - w against -w rounded to whole units.
        game.Do($"drag {w * 0.8f} {y} {w * 0.2f} {y}", "wait 1.5");
        Assert.True(game.Rect("Mission/imgDotSel")[0] > firstDot);
        Assert.Equal(-w, game.Rect("Instruction/imgPage2")[0] - w, 0);
        game.TapOn("Instruction/btnInstructionClose");
        Assert.True(game.Shows("Setting/txtSettingTitle"));
    }

    [Theory, MemberData(nameof(Screens))]
    public void MissionsShowThirteenLockedBadgesOverTwoPages(string screen)
    {
        using var game = new Game(screen);
        game.TapOn("Home/btnMission");
        // Page one shows 8 of the 13 locked badges and page two the other 5.
        Assert.Equal(8, game.Drawn("Badge/imgLock").Count);
        Assert.True(game.Shows("Badge/Badge 8 Normal"));
        game.TapOn("Mission/btnNext");
        game.Do("wait 1");
        Assert.Equal(5, game.Drawn("Badge/imgLock").Count);
        Assert.True(game.Shows("Badge/Badge 13 Normal"));
        game.TapOn("Mission/btnPrev");
        game.Do("wait 1");
        Assert.True(game.Shows("Badge/Badge 1 Normal"));
        game.TapOn("Badge/Badge 3 Normal");
        // selectedBadgeIndex counts from 0, so Badge 3 gives 2.
        Assert.Equal(2, Root.singletonRef.selectedBadgeIndex);
        Assert.True(game.Shows("Badge/LockUnlock/Badge 3"));
        Assert.True(game.Shows("Badge/LockUnlock/Group 3"));
        Assert.True(game.Shows("Badge/LockUnlock/badgeName3"));
        Assert.True(game.Shows("Badge/LockUnlock/imgLock"));
    }

    [Theory, MemberData(nameof(Screens))]
    public void BadgeSixLinksItsSponsorsAndTheBandLinksTheFilmSite(string screen)
    {
        using var game = new Game(screen);
        game.TapOn("Home/btnMission");
        game.TapOn("Badge/Badge 6 Normal");
        // Badge six's two marker buttons each open a sponsor site, and neither opens the film
        // site.
        game.TapOn("Badge/btnMarker6_1");
        game.TapOn("Badge/btnMarker6_2");
        Assert.Contains("Application.OpenURL: http://www.sponsor-one.example/promo/movie", game.Log);
        Assert.Contains("Application.OpenURL: http://www.sponsor-two.example/promo/movie", game.Log);
        Assert.DoesNotContain(game.Log, l => l.Contains("film-site"));
        game.TapOn("Language/btnLanguageBack");
        game.TapOn("Badge/Badge 1 Normal");
        // On badge one, the point at half the width and 320/480 of the height hits the film-site
        // band. That is 427 320 on 854x480 and 640 480 on 1280x720.
        game.Do($"tap {Screen.width / 2} {Screen.height * 320 / 480}");
        Assert.Contains("Application.OpenURL: http://www.film-site.example", game.Log);
        game.TapOn("Language/btnLanguageBack");
        Assert.True(game.Shows("Mission/txtMissionTitle"));
    }

    [Theory, MemberData(nameof(Screens))]
    public void FilmInfoScrollsAndVisitsTheFilmSite(string screen)
    {
        using var game = new Game(screen);
        game.TapOn("Home/btnMovie");
        float top = game.Rect("MovieInfo/txtContent")[1];
        // Dragging up by 30% of the height must scroll the content and reduce its y.
        game.Do($"drag {Screen.width / 2} {Screen.height * 0.6f} {Screen.width / 2} {Screen.height * 0.3f}");
        Assert.True(game.Rect("MovieInfo/txtContent")[1] < top);
        game.TapOn("MovieInfo/btnVisitSite");
        Assert.Contains("Application.OpenURL: http://www.film-promo.example", game.Log);
    }

    [Theory, MemberData(nameof(Screens))]
    public void SettingsSwitchSoundAndLinkTheTermsInEnglish(string screen)
    {
        using var game = new Game(screen);
        game.TapOn("Home/btnSetting");
        // With sound off, the two link taps add no AudioSource.Play entries. Turning it back on
        // logs exactly one more, the On tap's own click.
        game.TapOn("Setting/btnOff");
        int clicks = game.Count("AudioSource.Play");
        game.TapOn("Setting/btnTOU");
        game.TapOn("Setting/btnPP");
        Assert.Equal(clicks, game.Count("AudioSource.Play"));
        Assert.Contains("Application.OpenURL: http://www.studio.example/corp/tos.html", game.Log);
        Assert.Contains("Application.OpenURL: http://www.studio.example/corp/privacy.html", game.Log);
        game.TapOn("Setting/btnOn");
        Assert.Equal(clicks + 1, game.Count("AudioSource.Play"));
        game.TapOn("Setting/btnLanguage");
        // The regex counts each language button, selected or not, and there are 15 of them.
        Assert.Equal(15, game.Screen().Count(l => System.Text.RegularExpressions.Regex.IsMatch(l, @"^button \S+/Language/btnLanguage\d+(Sel)? ")));
        Assert.True(game.Shows("Language/btnLanguage1Sel"));
        game.TapOn("Language/btnLanguageBack");
        Assert.True(game.Shows("Setting/txtSettingTitle"));
    }

    [Fact]
    public void EachScreenKindPicksItsLayoutAndScale()
    {
        using (var game = new Game("800x480"))
        {
            // 800x480 and 854x480 each get their own device type and draw the logo at the same
            // size but a different x.
            Assert.Equal(UICommon.Device_Type.DT_800x480, UICommon.deviceType);
            Assert.Equal(new float[] { 203, 316, 398, 73 }, game.Rect("800x480/Home/imgLogo"));
        }
        using (var game = new Game("854x480"))
        {
            Assert.Equal(UICommon.Device_Type.DT_854x480, UICommon.deviceType);
            Assert.Equal(new float[] { 230, 316, 398, 73 }, game.Rect("854x480/Home/imgLogo"));
        }
        using (var game = new Game("1280x720"))
        {
            // 1280x720 is unknown and scales 854x480 art by 1280/854, about 1.499, in width and
            // 720/480 = 1.5 in height. The logo's y of 316 therefore becomes 474.
            Assert.Equal(UICommon.Device_Type.DT_Android_Unknown, UICommon.deviceType);
            Assert.Equal(1280 / 854f, UICommon.wScreenScale);
            Assert.Equal(1.5f, UICommon.hScreenScale);
            Assert.Equal(316 * 1.5f, game.Rect("854x480/Home/imgLogo")[1], 1);
        }
    }

    [Fact]
    public void InstructionSwipesSnapForwardAPageAndStopAtTheLast()
    {
        using var game = new Game();
        game.TapOn("Home/btnSetting");
        game.TapOn("Setting/btnInstruction");
        // Five short left drags from page one end on page four, so swiping stops at the last page.
        // One right drag then snaps back to page three.
        for (int i = 0; i < 5; i++) game.Do("drag 500 200 440 200", "wait 1.5");
        Assert.Equal(0, game.Rect("Instruction/imgPage4")[0], 0);
        game.Do("drag 300 200 400 200", "wait 1.5");
        Assert.Equal(0, game.Rect("Instruction/imgPage3")[0], 0);
    }
}
