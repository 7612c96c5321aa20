using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>A fresh Player (as its start command gives), driven by the Player's own commands.</summary>
public sealed class Game : IDisposable
{
    public readonly List<string> Log = new List<string>();
    public readonly string Data;
    readonly StudioServer server;

    public Game(string screen = "854x480", bool withServer = true, string data = null, bool toHome = true)
    {
        Data = data ?? Path.Combine(Path.GetTempPath(), "ar-test-" + Guid.NewGuid().ToString("N"));
        int port = FreePort();
        if (withServer) server = new StudioServer(port, Path.Combine(AppContext.BaseDirectory, "www"));
        Environment.SetEnvironmentVariable("WWW_SERVER", "http://127.0.0.1:" + port);
        Engine.Log = Log.Add;
        // The scripts' static state as a freshly started process has it.
        UICommon.currentLanguageIndex = UICommon.Language_Type.LT_English;
        STATIC.ani_number = STATIC.two_peoples_ani_status_number = 0;
        STATIC.found_key = STATIC.idle_key = STATIC.web_left_or_right = false;
        string[] wh = screen.Split('x');
        Scenes.Boot(int.Parse(wh[0]), int.Parse(wh[1]), Data);
        if (toHome) Do("wait 2");
    }

    static int FreePort()
    {
        var l = new TcpListener(IPAddress.Loopback, 0);
        l.Start();
        int port = ((IPEndPoint)l.LocalEndpoint).Port;
        l.Stop();
        return port;
    }

    public List<string> Do(params string[] commands) => commands.SelectMany(c => Shell.Run(c).ToList()).ToList();
    public List<string> Screen() => Do("screen");

    /// <summary>The screen lines whose name (texture or button) ends with this, at full alpha or not.</summary>
    public List<string> Drawn(string name) => Screen().Where(l => l.Split(' ')[0] != "model" && Name(l).EndsWith(name)).ToList();
    public bool Shows(string name) => Drawn(name).Count > 0;

    static string Name(string line)
    {
        var w = line.Split(' ').ToList();
        int end = w.Contains("alpha") ? w.IndexOf("alpha") : w.Count;
        return string.Join(" ", w.Skip(1).Take(end - 5));
    }

    /// <summary>Taps the middle of the first button drawn under this name, as a user aims.</summary>
    public void TapOn(string name)
    {
        float[] r = RectOf(Screen().First(l => l.StartsWith("button ") && Name(l).EndsWith(name)));
        float right = Math.Min(r[0] + r[2], UnityEngine.Screen.width), bottom = Math.Min(r[1] + r[3], UnityEngine.Screen.height);
        Do($"tap {(Math.Max(r[0], 0) + right) / 2} {(Math.Max(r[1], 0) + bottom) / 2}");
    }

    /// <summary>The rect of the first thing drawn under this name: x, y, width, height.</summary>
    public float[] Rect(string name) => RectOf(Drawn(name)[0]);

    static float[] RectOf(string line)
    {
        var w = line.Split(' ');
        int end = w.Contains("alpha") ? Array.IndexOf(w, "alpha") : w.Length;
        return w.Skip(end - 4).Take(4).Select(float.Parse).ToArray();
    }

    public int Count(string logPrefix) => Log.Count(l => l.StartsWith(logPrefix));

    /// <summary>Set where a job is meant to log a warning; otherwise any error or warning fails the test.</summary>
    public bool AllowWarnings;

    public void Dispose()
    {
        server?.Dispose();
        Engine.Log = Console.WriteLine;
        if (!AllowWarnings) Assert.DoesNotContain(Log, l => l.StartsWith("Error") || l.StartsWith("Warning"));
    }
}
