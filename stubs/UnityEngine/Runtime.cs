// Engine stand-in: the device-facing services (screen, input, application, logging, saved
// preferences and the Resources folder).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Screen
    {
        public static int width => Engine.ScreenWidth;
        public static int height => Engine.ScreenHeight;
    }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
    public enum DeviceType { Unknown, Handheld, Console, Desktop }
    public enum FullScreenMovieControlMode { Full, Minimal, CancelOnInput, Hidden }

    public static class Application
    {
        public static string persistentDataPath => Engine.DataPath;

        public static NetworkReachability internetReachability =>
            Engine.Offline || Engine.networkDown ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork;

        public static void LoadLevel(string name) => Engine.RequestLevel(name);
        /// <summary>
        /// Only logs the address in this stub, unlike Unity, which opens it in the device's
        /// browser.
        /// </summary>
        public static void OpenURL(string url) => Engine.Log("Application.OpenURL: " + url);

        public static void Quit()
        {
            PlayerPrefs.Save();
            Engine.Log("Application.Quit");
            Engine.QuitRequested = true;
        }

        public static void CaptureScreenshot(string filename)
        {
            var shot = new Texture2D(Screen.width, Screen.height);
            shot.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0, false);
            File.WriteAllBytes(Path.Combine(persistentDataPath, filename), shot.EncodeToPNG());
            Engine.Log("Application.CaptureScreenshot: " + filename);
        }
    }

    public static class SystemInfo
    {
        /// <summary>
        /// Always reports a handheld device in this stub, unlike Unity, which reports the device
        /// the game runs on.
        /// </summary>
        public static DeviceType deviceType => DeviceType.Handheld;
    }

    public static class Handheld
    {
        /// <summary>
        /// No movie plays in this stub; the path is logged and true is returned at once, unlike
        /// Unity, which plays the movie full screen.
        /// </summary>
        public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode mode)
        {
            Engine.Log("Handheld.PlayFullScreenMovie: " + path);
            return true;
        }
    }

    public static class GL
    {
        /// <summary>
        /// The body is empty in this stub, unlike Unity, which clears the active render target.
        /// </summary>
        public static void Clear(bool clearDepth, bool clearColor, Color backgroundColor) { }
    }

    public static class Debug
    {
        public static void Log(object message) => Engine.Log(message?.ToString() ?? "Null");
        public static void LogWarning(object message) => Engine.Log("Warning: " + message);
        public static void LogError(object message) => Engine.Log("Error: " + message);
    }

    public static class PlayerPrefs
    {
        internal static Dictionary<string, string> values;
        static string File => Path.Combine(Engine.DataPath, "PlayerPrefs.txt");

        static Dictionary<string, string> Values
        {
            get
            {
                if (values == null)
                {
                    values = new Dictionary<string, string>();
                    if (System.IO.File.Exists(File))
                        foreach (var line in System.IO.File.ReadAllLines(File).Where(l => l.Contains('=')))
                            values[line.Substring(0, line.IndexOf('='))] = line.Substring(line.IndexOf('=') + 1);
                }
                return values;
            }
        }

        public static bool HasKey(string key) => Values.ContainsKey(key);
        public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out var v) && int.TryParse(v, out var i) ? i : defaultValue;
        public static void SetInt(string key, int value) => Values[key] = value.ToString();

        public static void Save()
        {
            Directory.CreateDirectory(Engine.DataPath);
            System.IO.File.WriteAllLines(File, Values.Select(kv => kv.Key + "=" + kv.Value));
        }
    }

    public static class Resources
    {
        internal static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

        static string Root
        {
            get
            {
                if (Engine.ResourcesPath != null) return Engine.ResourcesPath;
                for (var d = new DirectoryInfo(AppContext.BaseDirectory); d != null; d = d.Parent)
                    if (Directory.Exists(Path.Combine(d.FullName, "Resources", "Audio")))
                        return Engine.ResourcesPath = Path.Combine(d.FullName, "Resources");
                return Engine.ResourcesPath = "Resources";
            }
        }

        /// <summary>A prefab, or the file at Resources/path(.png, .wav or .guiskin); null where there is none.</summary>
        public static Object Load(string path)
        {
            if (Engine.prefabs.TryGetValue(path, out var prefab)) return prefab;
            if (cache.TryGetValue(path, out var o)) return o;
            string file = Path.Combine(Root, path);
            if (System.IO.File.Exists(file + ".png")) o = Texture2D.FromPng(path, System.IO.File.ReadAllBytes(file + ".png"));
            else if (System.IO.File.Exists(file + ".wav")) o = AudioClip.FromWav(path, System.IO.File.ReadAllBytes(file + ".wav"));
            else if (System.IO.File.Exists(file + ".guiskin")) o = new GUISkin { name = path };
            return cache[path] = o;
        }

        /// <summary>
        /// Does nothing in this stub and returns no operation, unlike Unity, which unloads
        /// unreferenced assets.
        /// </summary>
        public static void UnloadUnusedAssets() { }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public Vector2 deltaPosition;
        public TouchPhase phase;
        public int tapCount;
    }

    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        Menu = 319,
    }

    public static class Input
    {
        static List<Touch> fingers = new List<Touch>();
        static bool down, held, up;
        static Vector3 pointer;
        static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();

        public static bool multiTouchEnabled { get; set; } = true;
        public static Vector3 mousePosition => pointer;
        public static int touchCount => fingers.Count;
        public static Touch[] touches => fingers.ToArray();
        public static Touch GetTouch(int index) => fingers[index];
        /// <summary>
        /// Only button 0 is ever pressed in this stub, unlike Unity, which also reports the other
        /// mouse buttons.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && down;
        public static bool GetMouseButton(int button) => button == 0 && held;
        public static bool GetMouseButtonUp(int button) => button == 0 && up;
        public static bool GetKeyDown(KeyCode key) => keys.Contains(key);

        static Vector2 FromTop(Vector2 p) => new Vector2(p.x, Engine.ScreenHeight - p.y);

        /// <summary>Host: fingers touch the screen at these points (origin top-left); the first is the mouse.</summary>
        public static void Press(params Vector2[] points)
        {
            fingers = points.Select((p, i) => new Touch { fingerId = i, position = FromTop(p), phase = TouchPhase.Began, tapCount = 1 }).ToList();
            pointer = fingers[0].position;
            down = held = true;
        }

        /// <summary>Host: the fingers move to these points.</summary>
        public static void Move(params Vector2[] points)
        {
            fingers = points.Select((p, i) => new Touch { fingerId = i, position = FromTop(p), deltaPosition = FromTop(p) - fingers[Math.Min(i, fingers.Count - 1)].position, phase = TouchPhase.Moved }).ToList();
            pointer = fingers[0].position;
        }

        /// <summary>Host: every finger lifts.</summary>
        public static void Release()
        {
            fingers = fingers.Select(t => { t.phase = TouchPhase.Ended; return t; }).ToList();
            up = true;
            held = false;
        }

        public static void PressKey(KeyCode key) => keys.Add(key);

        internal static void EndFrame()
        {
            down = up = false;
            keys.Clear();
            fingers = fingers.Where(t => t.phase != TouchPhase.Ended).Select(t => { t.phase = TouchPhase.Stationary; return t; }).ToList();
        }

        internal static void Clear()
        {
            EndFrame();
            fingers.Clear();
            held = false;
            multiTouchEnabled = true;
        }
    }
}
