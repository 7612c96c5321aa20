// Engine stand-in: the player loop. It holds the loaded scene, runs the scripts' messages frame
// by frame (simulated frames of 1/30 s), and is driven by a host (the Player or a test).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public static Action<string> Log = Console.WriteLine;
        public static int ScreenWidth = 854, ScreenHeight = 480;
        public static string DataPath = ".";
        public static string ResourcesPath;
        static bool offline;
        /// <summary>The device's network: off, or on again (which also forgets a server found down).</summary>
        public static bool Offline { get => offline; set { offline = value; networkDown = false; } }
        public static bool QuitRequested { get; internal set; }

        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<(Object obj, float at)> pendingDestroys = new List<(Object, float)>();
        internal static List<Pending> invokes = new List<Pending>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        internal static bool buildingAsset, networkDown;
        static List<Component> toAwake;
        static string pendingLevel;
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        internal class Pending
        {
            public MonoBehaviour target; public string method; public float at; public int frame;
            public Pending(MonoBehaviour target, string method, float at) { this.target = target; this.method = method; this.at = at; frame = Time.frameCount; }
        }

        /// <summary>Starts a fresh device: no scene, no prefabs, time at zero.</summary>
        public static void Reset(int width, int height, string dataPath)
        {
            UnloadScene();
            scenes.Clear(); prefabs.Clear(); Resources.cache.Clear();
            pendingLevel = null; QuitRequested = false; Offline = false; networkDown = false;
            ScreenWidth = width; ScreenHeight = height; DataPath = dataPath;
            Time.frameCount = 0; Time.time = 0;
            Random.rng = new System.Random(0);
            PlayerPrefs.values = null;
            Input.Clear();
        }

        public static void AddScene(string name, Action build) => scenes[name] = build;

        public static void AddPrefab(string path, Func<GameObject> build)
        {
            buildingAsset = true;
            try { prefabs[path] = build(); }
            finally { buildingAsset = false; }
        }

        public static void LoadLevelNow(string name)
        {
            UnloadScene();
            Deferred(scenes[name]);
        }

        static void UnloadScene()
        {
            foreach (var g in objects)
            {
                g.destroyed = true;
                foreach (var c in g.components) c.destroyed = true;
            }
            objects.Clear(); invokes.Clear(); coroutines.Clear(); pendingDestroys.Clear(); Physics.touching.Clear();
        }

        internal static void RequestLevel(string name) => pendingLevel = name;

        static void Deferred(Action build)
        {
            var outer = toAwake;
            toAwake = new List<Component>();
            var mine = toAwake;
            try { build(); }
            finally { toAwake = outer; }
            foreach (var c in mine) Awaken(c);
        }

        internal static void Track(GameObject g)
        {
            if (!g.isAsset) objects.Add(g);
        }

        internal static void Added(Component c)
        {
            if (c.go.isAsset) return;
            if (toAwake != null) toAwake.Add(c); else Awaken(c);
        }

        static void Awaken(Component c)
        {
            if (c.destroyed) return;
            c.EngineAwake();
            // Only Awake is sent here; Unity also sends OnEnable right after Awake to an enabled
            // script on an active object.
            if (c is MonoBehaviour mb) Call(mb, "Awake");
        }

        internal static GameObject Clone(GameObject src)
        {
            var map = new Dictionary<Object, Object>();
            GameObject root = null;
            Deferred(() =>
            {
                root = CloneTree(src, null, map);
                root.name = src.name + "(Clone)";
                foreach (var c in map.Values.OfType<Component>()) Remap(c, map);
            });
            return root;
        }

        static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
        {
            var g = new GameObject(src.name) { tag = src.tag, activeSelf = src.activeSelf };
            map[src] = g;
            map[src.transform] = g.transform;
            g.transform.parent = parent;
            g.transform.localPosition = src.transform.localPosition;
            g.transform.localRotation = src.transform.localRotation;
            g.transform.localScale = src.transform.localScale;
            foreach (var c in src.components.Skip(1))
            {
                var copy = c.CloneComponent();
                copy.go = g;
                copy.destroyed = false;
                if (copy is MonoBehaviour mb) mb.started = false;
                g.components.Add(copy);
                map[c] = copy;
                Added(copy);
            }
            foreach (var child in src.transform.children) CloneTree(child.gameObject, g.transform, map);
            return g;
        }

        static void Remap(Component c, Dictionary<Object, Object> map)
        {
            for (Type t = c.GetType(); t != typeof(Component) && t != null; t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object v = f.GetValue(c);
                    if (v is Object o && map.TryGetValue(o, out var m)) f.SetValue(c, m);
                    else if (v is Object[] arr && f.FieldType.IsArray && typeof(Object).IsAssignableFrom(f.FieldType.GetElementType()))
                    {
                        var copy = (Object[])arr.Clone();
                        for (int i = 0; i < copy.Length; i++)
                            if (copy[i] is Object e && map.TryGetValue(e, out var me)) copy[i] = me;
                        f.SetValue(c, copy);
                    }
                }
        }

        internal static MethodInfo Method(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out var m)) return m;
            for (Type t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
            return methods[(type, name)] = m;
        }

        /// <summary>Calls a script message by name, as the engine does, logging what it throws.</summary>
        internal static bool Call(MonoBehaviour target, string name, object arg = null)
        {
            var m = Method(target.GetType(), name);
            if (m == null) return false;
            try { m.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { arg }); }
            catch (TargetInvocationException e) { LogException(e.InnerException); }
            return true;
        }

        internal static void LogException(Exception e) =>
            Debug.LogError(e.GetType().Name + ": " + e.Message + "\n" + string.Join("\n", (e.StackTrace ?? "").Split('\n').Take(4)));

        /// <summary>The scene's objects that are alive and active.</summary>
        internal static IEnumerable<GameObject> Active() => objects.Where(g => !g.destroyed && g.activeInHierarchy);

        static IEnumerable<MonoBehaviour> Live() =>
            Active().ToList()
                .SelectMany(g => g.components.OfType<MonoBehaviour>().ToList())
                .Where(b => !b.destroyed && b.enabled && !b.go.destroyed);

        /// <summary>Sends a message to every live script, as the engine does for application events.</summary>
        public static void Broadcast(string message, object arg = null)
        {
            foreach (var b in Live()) Call(b, message, arg);
        }

        internal static void Step(Coroutine co)
        {
            bool more;
            try { more = co.routine.MoveNext(); }
            catch (Exception e) { LogException(e); more = false; }
            coroutines.Remove(co);
            if (!more) return;
            co.waitingFor = co.routine.Current;
            co.resumeAt = co.waitingFor is WaitForSeconds w ? Time.time + w.seconds : Time.time;
            co.frame = Time.frameCount;
            coroutines.Add(co);
        }

        /// <summary>Runs one frame of 1/30 s.</summary>
        public static void Frame()
        {
            // A frame here sends Start to scripts not yet started, then Update, LateUpdate and a
            // single OnGUI pass, but never FixedUpdate; Unity also runs FixedUpdate on its fixed
            // timestep and may send OnGUI several times a frame, once per GUI event.
            Time.frameCount++;
            Time.time += Time.deltaTime;

            foreach (var b in Live().Where(b => !b.started).ToList())
            {
                if (b.started) continue;
                b.started = true;
                Call(b, "Start");
                Call(b, "OnApplicationPause", false);
            }
            foreach (var b in Live()) if (b.started) Call(b, "Update");

            foreach (var co in coroutines.ToList())
            {
                if (co.owner.destroyed) { coroutines.Remove(co); continue; }
                if (co.waitingFor is WaitForEndOfFrame || co.frame == Time.frameCount || Time.time < co.resumeAt) continue;
                if (co.waitingFor is WWW www) www.Wait();
                Step(co);
            }
            foreach (var i in invokes.Where(i => i.at <= Time.time && i.frame < Time.frameCount).OrderBy(i => i.at).ToList())
            {
                if (!invokes.Remove(i) || i.target.destroyed) continue;
                Call(i.target, i.method);
            }
            foreach (var a in Active().SelectMany(g => g.components.OfType<Animation>()).ToList())
                a.Advance(Time.deltaTime);
            foreach (var b in Live()) if (b.started) Call(b, "LateUpdate");
            Physics.CheckTriggers();

            GUI.BeginFrame();
            foreach (var b in Live()) if (b.started) Call(b, "OnGUI");
            GUI.EndFrame();

            foreach (var co in coroutines.Where(c => c.waitingFor is WaitForEndOfFrame).ToList())
                if (!co.owner.destroyed) Step(co);

            foreach (var d in pendingDestroys.Where(d => d.at <= Time.time).ToList())
            {
                pendingDestroys.Remove(d);
                DestroyNow(d.obj);
            }
            if (pendingLevel != null)
            {
                string level = pendingLevel;
                pendingLevel = null;
                LoadLevelNow(level);
            }
            Input.EndFrame();
        }

        static void DestroyNow(Object o)
        {
            if (o is GameObject g)
            {
                g.transform.parent?.children.Remove(g.transform);
                foreach (var t in g.GetComponentsInChildren<Transform>(true))
                {
                    t.gameObject.destroyed = true;
                    foreach (var c in t.gameObject.components) c.destroyed = true;
                    objects.Remove(t.gameObject);
                }
            }
            else if (o is Component c)
            {
                c.destroyed = true;
                c.go.components.Remove(c);
            }
            else if (o != null) o.destroyed = true;
        }
    }

    public static class Time
    {
        /// <summary>
        /// deltaTime is fixed at 1/30 s in this stub and every frame advances time by exactly that
        /// much, unlike Unity, where it is the measured length of the last frame.
        /// </summary>
        public const float deltaTime = 1f / 30f;
        public static int frameCount { get; internal set; }
        public static float time { get; internal set; }
        public static float fixedTime => time;
        /// <summary>
        /// realtimeSinceStartup returns the simulated frame time here, unlike Unity, where it is
        /// wall-clock time since the application started and keeps running even when no frame
        /// advances.
        /// </summary>
        public static float realtimeSinceStartup => time;
    }
}
