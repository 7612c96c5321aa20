// The Player: does the engine's part for the game. It loads the intro scene, then reads commands
// from standard input, one a line (see README.md), and runs simulated frames for them.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

/// <summary>
/// Boots the intro scene from the options, then prints what Shell.Run returns for each input line
/// until input ends or quit is requested.
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        int width = 854, height = 480;
        string data = Path.Combine(Path.GetTempPath(), "ar-player-data");
        // Options come in name-value pairs, so a trailing name without a value is ignored;
        // --screen 1280x720 gives width 1280 and height 720.
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            if (args[i] == "--screen")
            {
                string[] wh = args[i + 1].Split('x');
                width = int.Parse(wh[0]);
                height = int.Parse(wh[1]);
            }
            else if (args[i] == "--data") data = args[i + 1];
        }
        Scenes.Boot(width, height, data);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            foreach (string output in Shell.Run(line)) Console.WriteLine(output);
            if (Engine.QuitRequested) break;
        }
        return 0;
    }
}

/// <summary>The Player's commands, for the Player's standard input and for tests.</summary>
public static class Shell
{
    /// <summary>
    /// Invariant culture makes "0.5" parse with a dot whatever the machine's locale.
    /// </summary>
    static float F(string s) => float.Parse(s, CultureInfo.InvariantCulture);
    /// <summary>
    /// Two decimals with no trailing zeros: 12.3456 prints 12.35 and 1.0 prints 1, which Screen
    /// relies on to leave out a full alpha.
    /// </summary>
    static string N(float f) => Math.Round(f, 2).ToString(CultureInfo.InvariantCulture);

    static void Frames(int count)
    {
        // Stops early once quit is requested, so no frames run after it.
        for (int i = 0; i < count && !Engine.QuitRequested; i++) Engine.Frame();
    }

    /// <summary>Runs one command; gives back what it prints (the screen for `screen`).</summary>
    public static IEnumerable<string> Run(string line)
    {
        string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0) return new string[0];
        switch (w[0])
        {
            case "wait":
                // Seconds round to the nearest frame at 30 frames a second: wait 1.5 runs 45
                // frames, and wait 0.01 runs none.
                Frames((int)Math.Round(F(w[1]) * 30));
                break;
            case "tap":
                // Each finger is an x and y pair after the word, so tap 10 20 30 40 gives two
                // fingers.
                Vector2[] fingers = Enumerable.Range(0, w.Length / 2).Select(i => new Vector2(F(w[2 * i + 1]), F(w[2 * i + 2]))).ToArray();
                // The press is held for one frame, then two more frames run after the release.
                Input.Press(fingers);
                Frames(1);
                Input.Release();
                Frames(2);
                break;
            case "drag":
                Vector2 from = new Vector2(F(w[1]), F(w[2])), to = new Vector2(F(w[3]), F(w[4]));
                Input.Press(from);
                Frames(1);
                // Ten even one-frame steps, the last landing exactly on the end point; from 0,0 to
                // 100,50 the third step is at 30,15.
                for (int i = 1; i <= 10; i++)
                {
                    Input.Move(from + new Vector2((to.x - from.x) * i / 10, (to.y - from.y) * i / 10));
                    Frames(1);
                }
                Input.Release();
                Frames(2);
                break;
            case "key":
                // Enum.Parse is case-sensitive here, so the name must match a KeyCode member
                // exactly or it throws.
                Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), w[1]));
                Frames(2);
                break;
            case "found":
            case "lost":
                TrackableBehaviour.Seen(w[1], w[0] == "found");
                Frames(1);
                break;
            case "camera":
                // The camera is moved only if an ARCamera exists, and is then aimed at the origin
                // as the prefab is; a frame runs either way.
                GameObject camera = GameObject.Find("ARCamera");
                if (camera)
                {
                    camera.transform.position = new Vector3(F(w[1]), F(w[2]), F(w[3]));
                    camera.transform.LookAt(Vector3.zero);
                }
                Frames(1);
                break;
            case "pause":
            case "resume":
                Engine.Broadcast("OnApplicationPause", w[0] == "pause");
                Frames(1);
                break;
            case "offline":
            case "online":
                Engine.Offline = w[0] == "offline";
                break;
            case "screen":
                // Screen is an iterator, so its lines are computed while the caller prints them,
                // from the state after the last frame.
                return Screen();
            case "quit":
                Application.Quit();
                break;
            default:
                return new[] { "unknown command: " + w[0] };
        }
        return new string[0];
    }

    static IEnumerable<string> Screen()
    {
        // One line per drawn record that is not fully transparent, such as "button play 10 20 100
        // 40 alpha 0.5"; alpha is left out when it rounds to 1.
        foreach (GUIRecord r in GUI.Drawn.Where(r => r.alpha > 0))
        {
            yield return (r.isButton ? "button " : "texture ") + r.name + " " + N(r.rect.x) + " " + N(r.rect.y) + " " + N(r.rect.width) + " " + N(r.rect.height)
                + (N(r.alpha) != "1" ? " alpha " + N(r.alpha) : "");
        }
        Camera camera = Camera.main;
        if (camera == null) yield break;
        foreach (Renderer model in UnityEngine.Object.FindObjectsOfType(typeof(Renderer)).Cast<Renderer>().Where(m => m.enabled))
        {
            Vector3 p = camera.WorldToScreenPoint(model.transform.position);
            // Skips models behind the camera or off screen; a point exactly on an edge still
            // counts.
            if (p.z <= 0 || p.x < 0 || p.x > Engine.ScreenWidth || p.y < 0 || p.y > Engine.ScreenHeight) continue;
            // Climbs to the nearest ancestor with an Animation and appends its first playing clip,
            // as in "model body6 spider_man:idle6".
            Transform owner = model.transform;
            while (owner != null && owner.GetComponent<Animation>() == null) owner = owner.parent;
            AnimationState playing = owner == null ? null : owner.GetComponent<Animation>().Cast<AnimationState>().FirstOrDefault(s => s.enabled);
            yield return "model " + model.name + (playing != null ? " " + owner.name + ":" + playing.name : "");
        }
    }
}
