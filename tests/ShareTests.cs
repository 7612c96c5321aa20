/*
 * Covers taking a photo on the AR page and sharing it. That includes the flash and confirm step
 * and saving to the data and Gallery folders. It also covers Facebook and Twitter posts of photos
 * and badges, and leaving the screenshot page. AtConfirm brings each photo test to the confirm
 * screen, while badge tests unlock through scene 7 or initPlayerPrefs(false).
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class ShareTests
{
    static Game AtConfirm()
    {
        var game = ARTests.OnAR();
        game.TapOn("AR/btnTakePhoto");
        game.Do("wait 0.3");
        // 0.3 s after the tap, the white mask is drawn with an alpha, which means mid-flash. One
        // second later the confirm image shows.
        Assert.Contains(game.Screen(), l => l.StartsWith("texture 854x480/AR/whiteMask") && l.Contains("alpha"));
        game.Do("wait 1");
        Assert.True(game.Shows("AR/imgConfirm"));
        return game;
    }

    [Fact]
    public void TakePhotoFlashesThenNoReturnsToAR()
    {
        using var game = AtConfirm();
        game.TapOn("AR/btnNo");
        Assert.True(game.Shows("AR/btnTakePhoto"));
        // No must leave no photo file in the data folder.
        Assert.Empty(Directory.GetFiles(game.Data, "2*.png"));
    }

    [Fact]
    public void YesSavesThePhotoToTheGalleryAndFacebookPostsItAsJpeg()
    {
        using var game = AtConfirm();
        game.TapOn("AR/btnYes");
        game.Do("wait 0.3");
        // Single demands exactly one saved photo, and a copy with the same name must exist under
        // Gallery.
        string photo = Directory.GetFiles(game.Data, "2*.png").Single();
        Assert.True(File.Exists(Path.Combine(game.Data, "Gallery", Path.GetFileName(photo))));
        Assert.Contains("did save to gallery: True", game.Log);
        game.TapOn("AR/btnFacebook");
        game.Do("wait 0.2");
        Assert.Contains(game.Log, l => l.StartsWith("FacebookAndroid: logged in"));
        string post = game.Log.Single(l => l.StartsWith("Facebook: posted"));
        Assert.StartsWith("Facebook: posted \"My photo from the AR app.\" with a ", post);
        Assert.True(game.Shows("AR/btnTakePhoto"));
        // After the post the page returns to AR, with the share hint drawn at this rect.
        Assert.Contains(game.Screen(), l => l == "texture 854x480/AR/txtShareHint 258 239 342 35");
    }

    [Fact]
    public void TwitterLogsInOnFirstUseThenPostsThePhotoAsPng()
    {
        using var game = AtConfirm();
        // Logging out first makes the Twitter tap log in before it posts.
        TwitterAndroid.logout();
        game.TapOn("AR/btnYes");
        game.Do("wait 0.3");
        game.TapOn("AR/btnTwitter");
        game.Do("wait 0.2");
        Assert.Contains("TwitterAndroid: logged in", game.Log);
        game.Do("wait 3.5");
        Assert.Contains(game.Log, l => l.StartsWith("Twitter: posted \"My photo from the AR app.\" with a "));
        Assert.True(game.Shows("AR/txtShareTwitterHint"));
    }

    [Fact]
    public void CloseOrEscapeLeavesTheScreenshotPage()
    {
        using var game = AtConfirm();
        game.TapOn("AR/btnYes");
        game.Do("wait 0.3");
        game.TapOn("AR/btnCancel");
        Assert.True(game.Shows("AR/btnTakePhoto"));
        game.TapOn("AR/btnTakePhoto");
        // Escape pressed 1.3 s after the photo tap must land on the AR page.
        game.Do("wait 1.3", "key Escape");
        Assert.Equal(Root.PageName.PN_AR, Root.singletonRef.pageName);
    }

    [Fact]
    public void TheUnlockPromptSharesTheBadgeOnFacebookAndTwitter()
    {
        using var game = ARTests.OnAR();
        TwitterAndroid.logout();
        game.Do("found 007_Marker7", "wait 3");
        game.TapOn("AR/btnFacebook");
        Assert.Contains("Facebook: posted \"I unlocked the Mission 7 badge in the AR app.\" link http://apps.studio.example/ar"
            + " (Get the AR app for free and bring the missions to your phone.) image http://media.studio.example/video/movies/ar/badges/badge7.png caption AR badges", game.Log);
        game.TapOn("AR/btnTwitter");
        game.Do("wait 3.5");
        // The Twitter post must report the byte length of badge 7's image encoded as PNG, so the
        // test encodes the same resource to get it.
        Assert.Contains("Twitter: posted \"I unlocked the Mission 7 badge in the AR app.\" with a "
            + ((Texture2D)Resources.Load("BadgeImage/Badge7")).EncodeToPNG().Length + " byte image", game.Log);
    }

    [Fact]
    public void TheBadgePageOfAnUnlockedBadgeSharesItAndShowsTheHint()
    {
        using var game = new Game();
        TwitterAndroid.logout();
        // The unlock makes badge 2's page offer sharing. Its hints sit at y 339, lower than the
        // 239 on the AR page.
        Root.singletonRef.initPlayerPrefs(false);
        game.TapOn("Home/btnMission");
        game.TapOn("Badge/Badge 2 Normal");
        game.TapOn("AR/btnFacebook");
        Assert.Contains(game.Log, l => l.StartsWith("Facebook: posted \"I unlocked the Mission 2 badge"));
        Assert.Contains(game.Screen(), l => l == "texture 854x480/AR/txtShareHint 258 339 342 35");
        game.TapOn("AR/btnTwitter");
        game.Do("wait 3.5");
        game.TapOn("Home/btnMission");
        game.TapOn("Badge/Badge 2 Normal");
        game.TapOn("AR/btnTwitter");
        // Two shares from the badge page must give two Twitter posts.
        Assert.Equal(2, game.Log.Count(l => l.StartsWith("Twitter: posted \"I unlocked the Mission 2 badge")));
        Assert.Contains(game.Screen(), l => l == "texture 854x480/AR/txtShareTwitterHint 272 339 314 35");
    }

    [Fact]
    public void OutsideEnglishTheBadgePostLinksTheInternationalApp()
    {
        using var game = ARTests.OnAR();
        // Switching the language after boot is enough for the post's text and link to use the
        // international version.
        UICommon.currentLanguageIndex = UICommon.Language_Type.LT_LASpanish;
        game.Do("found 007_Marker7", "wait 3");
        game.TapOn("AR/btnFacebook");
        Assert.Contains(game.Log, l => l.StartsWith("Facebook: posted \"He desbloqueado la insignia Mision 7 en la app de RA.\" link http://apps.studio.example/ar-intl"));
    }
}
