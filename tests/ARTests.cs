using System;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class ARTests
{
    static Game OnAR(string screen = "854x480")
    {
        var game = new Game(screen);
        game.TapOn("Home/btnStart");
        game.TapOn("Home/btnContinue");
        return game;
    }

    /// <summary>Where a point of the scene shows on screen (origin top-left), through the AR camera.</summary>
    static string At(Vector3 world)
    {
        Camera cam = Camera.main;
        Vector3 p = Quaternion.Inverse(cam.transform.rotation) * (world - cam.transform.position);
        float t = (float)Math.Tan(cam.fieldOfView * Math.PI / 360);
        float x = (p.x / p.z / (t * Screen.width / Screen.height) + 1) / 2 * Screen.width;
        float y = Screen.height - (p.y / p.z / t + 1) / 2 * Screen.height;
        return $"{x} {y}";
    }

    static bool Unlocked(int badge) => !Root.singletonRef.badgeStates[badge - 1].isLock;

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
        game.Do("found " + marker, "wait 2");
        Assert.False(game.Shows("AR/txtSearch"));
        if (hint != null) Assert.True(game.Shows("AR/" + hint));
        Assert.False(Unlocked(badge));
        game.Do(taps);
        Assert.True(Unlocked(badge));
        Assert.Contains("AudioSource.Play: Audio/TASM_AR_Unlock", game.Log);
        Assert.True(game.Shows($"AR/Badge {badge} copy"));
        Assert.True(game.Shows($"AR/ar_txt{badge}"));
        Assert.True(game.Shows("AR/btnFacebook"));
        game.Do("lost " + marker);
        Assert.Equal(new string[0], game.Screen().Where(l => l.StartsWith("model") && !l.Contains("web")));
    }

    [Fact]
    public void SceneNineTurnsRunsAndAttacksTheTappedEnemy()
    {
        using var game = OnAR();
        game.Do("found 009_Marker9_v01", "wait 1.5");
        GameObject enemy = GameObject.FindGameObjectsWithTag("enemy1").First(e => e.transform.position.z > 0);
        game.Do("tap " + At(enemy.transform.position + new Vector3(0, 0.3f, 0)), "wait 0.2");
        Assert.Contains(game.Screen(), l => l.StartsWith("model marker9spiderman") && l.EndsWith(":Run"));
        game.Do("wait 3");
        Assert.True(Unlocked(9));
    }

    [Fact]
    public void SceneNineSpawnsEachOfTheFiveEnemyTypesOnceACycle()
    {
        using var game = OnAR();
        game.Do("found 009_Marker9_v01", "wait 1.5");
        var types = new System.Collections.Generic.HashSet<string>();
        void See() => types.UnionWith(game.Screen().Select(l => Regex.Match(l, @"9_(\d)_Enemy_").Groups[1].Value).Where(v => v != ""));
        See();
        Assert.Equal(2, types.Count);
        for (int i = 0; i < 3; i++)
        {
            GameObject enemy = GameObject.FindGameObjectsWithTag("enemy1").First(e => e.transform.position.z > 0);
            game.Do("tap " + At(enemy.transform.position + new Vector3(0, 0.3f, 0)), "wait 4.5");
            See();
        }
        Assert.Equal(5, types.Count);
    }
}
