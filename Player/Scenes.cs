// The engine's part that a built player holds: the two scenes and the prefabs, with the objects
// that the scripts look up (nothing more). Clips and models are placeholders.
using System.IO;
using System.Linq;
using UnityEngine;

/// <summary>
/// Builds the game's scenes and prefabs in code: Boot resets the engine, registers both scenes as
/// builders and every prefab as a factory, and only then loads the intro.
/// </summary>
public static class Scenes
{
    /// <summary>A fresh device with this screen and data folder, showing the intro scene.</summary>
    public static void Boot(int width, int height, string dataDir)
    {
        Directory.CreateDirectory(dataDir);
        Engine.Reset(width, height, dataDir);
        Engine.AddScene("intro", () => Obj("movie").AddComponent<movie_test>());
        Engine.AddScene("singlemarker", MainScene);
        Prefabs();
        Engine.LoadLevelNow("intro");
    }

    /// <summary>
    /// Position is local to the parent, or a world position when parent is null.
    /// </summary>
    static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0, string tag = "Untagged")
    {
        GameObject go = new GameObject(name) { tag = tag };
        go.transform.parent = parent ? parent.transform : null;
        go.transform.localPosition = new Vector3(x, y, z);
        return go;
    }

    /// <summary>
    /// The MeshRenderer makes the object a model, so Screen can list it and Renderer lookups find
    /// it.
    /// </summary>
    static GameObject Model(string name, GameObject parent = null, string tag = "Untagged")
    {
        GameObject go = Obj(name, parent, 0, 0, 0, tag);
        go.AddComponent<MeshRenderer>();
        return go;
    }

    /// <summary>Placeholder clips, "name=seconds", a trailing ~ for a looping one.</summary>
    static Animation Clips(GameObject go, string clips)
    {
        Animation a = go.AddComponent<Animation>();
        foreach (string c in clips.Split(' '))
        {
            // Entries are split on single spaces; "idle6=2~" becomes a looping idle6 of 2 seconds
            // and "attack6=1.5" a one-shot of 1.5 seconds.
            string[] p = c.TrimEnd('~').Split('=');
            a.AddClip(p[0], float.Parse(p[1], System.Globalization.CultureInfo.InvariantCulture), c.EndsWith("~"));
        }
        return a;
    }

    /// <summary>
    /// cy lifts the box center on y only; with cy at half the height, as for the climber (0.5 high,
    /// cy 0.25), the box spans local y 0 to 0.5.
    /// </summary>
    static BoxCollider Box(GameObject go, float x, float y, float z, bool trigger = false, float cy = 0)
    {
        BoxCollider box = go.AddComponent<BoxCollider>();
        box.size = new Vector3(x, y, z);
        box.center = new Vector3(0, cy, 0);
        box.isTrigger = trigger;
        return box;
    }

    /// <summary>
    /// A marker object with its trackable name and ani number, plus an empty parent_point child.
    /// </summary>
    static GameObject Target(string name, string trackable, int ani)
    {
        GameObject t = Obj(name);
        t.AddComponent<MarkerBehaviour>().TrackableName = trackable;
        t.AddComponent<DefaultTrackableEventHandler>().ani_number = ani;
        Obj("parent_point", t);
        return t;
    }

    /// <summary>A poster target of scene 10 or 11: the character turns to the camera, fades in on replay.</summary>
    static void Poster<T>(int badge, int i, string hero, string clips) where T : Component
    {
        // Badge 10 with i 1 gives ImageTarget10_1 with the trackable 010_Marker10_Poster_v01.
        GameObject t = Target("ImageTarget" + badge + "_" + i, "0" + badge + "_Marker" + badge + "_Poster_v0" + i, badge);
        t.AddComponent<T>();
        GameObject character = Obj(hero, t);
        // The poster's own clips come first, then the shared idle and look clips, of which Idle,
        // LeftIdle and RightIdle loop.
        Clips(character, clips + " Idle=2~ LookLeft=1 LeftIdle=2~ LookRight=1 RightIdle=2~ LeftReturn=1 RightReturn=1");
        Model("hero" + badge, character, "fade in");
        Model("city" + badge, character, "fade in hide");
    }

    /// <summary>
    /// Builds the main scene: a Root holding the managers and GLOBAL, the heroes with their clips,
    /// and the marker targets 1 to 13 with what each needs.
    /// </summary>
    static void MainScene()
    {
        GameObject root = Obj("Root");
        root.AddComponent<Root>();
        root.AddComponent<MediaManager>();
        GLOBAL global = root.AddComponent<GLOBAL>();
        root.AddComponent<AudioSource>();

        GameObject hero6 = Obj("spider_man");
        Clips(hero6, "start6=2 idle6=2~ attack6=1.5 attack7=2 idle7=2~");
        Model("body6", hero6);
        Model("SpiderMan_rope", hero6);
        Model("web6", hero6, "rope6");
        // The neck sits at height 1.5 and the head point at 1.6 on the hero; GLOBAL gets both,
        // plus the head model under the neck.
        GameObject neck = Obj("neck", hero6, 0, 1.5f);
        global.trans_neck = neck.transform;
        global.trans_head = Model("head", neck).transform;
        global.trans_head_point = Obj("head_point", hero6, 0, 1.6f).transform;

        Clips(Obj("spider_man_1"), "idle1=2~ attack1_R=1 attack1_L=1");
        Model("body1", GameObject.Find("spider_man_1"));
        // Setting clip makes swing4 the default that Animation.Play() without a name plays.
        Clips(Obj("spider_man_4"), "swing4=2.5").clip = "swing4";
        Model("body4", GameObject.Find("spider_man_4"));
        GameObject two = Obj("spider_man_and_enemy");
        // For n = 2 this adds start2=1.5 pre_idle2=2~ attack2=1.5 idle2=2~, so the object holds 16
        // clips in all.
        Clips(two, string.Join(" ", new[] { 2, 3, 5, 8 }.Select(n => "start" + n + "=1.5 pre_idle" + n + "=2~ attack" + n + "=1.5 idle" + n + "=2~")));
        Model("hero", two);
        Model("enemy", two);
        Model("Web_MD", two);

        Obj("Web_smoke_L").AddComponent<ParticleEmitter>();
        Obj("Web_smoke_R").AddComponent<ParticleEmitter>();
        Obj("Red_Light_R").AddComponent<Light>();
        Obj("web_launch_point_L", null, -0.3f, 1.5f, -1);
        Obj("web_launch_point_R", null, 0.3f, 1.5f, -1);

        // Marker 1 gets a thin 4 by 4 box as its wall and the web_point that GLOBAL holds.
        GameObject t1 = Target("ImageTarget1", "001_Marker1", 1);
        Box(Obj("wall_1", t1), 4, 0.02f, 4);
        global.web_point = Obj("web_point", t1).transform;
        for (int n = 2; n <= 8; n++)
        {
            Target("ImageTarget" + n, "00" + n + "_Marker" + n, n);
        }

        for (int i = 1; i <= 2; i++)
        {
            Target("ImageTarget9_" + i, "009_Marker9_v0" + i, 9).AddComponent<MarkerBahaviour9>();
            Poster<MarkerBahaviour10>(10, i, i == 1 ? "Animation_10" : "Animation_10_2", "Tour=3 Climb=3");
            Poster<MarkerBahaviour11>(11, i, i == 2 ? "Mark_11" : "Mark_11_2", "Tour=3 Swing=5");
        }
        // Two more objects without a suffix carry only the behaviour, with no MarkerBehaviour,
        // trackable name or handler.
        Obj("ImageTarget9").AddComponent<MarkerBahaviour9>();
        Obj("ImageTarget10").AddComponent<MarkerBahaviour10>();

        // Marker 12 holds the climbing set: the climber starts at local 3,0,0, trigger_stop spans
        // z 4 to 5 just before the wall's z 5.75 to 6.25, and trigger_box sits apart at x -3.
        GameObject t12 = Target("ImageTarget12", "012_Marker12", 12);
        GameObject anchor = Obj("wall_anchor_1", t12, 3, 0, 0);
        GameObject wall = Obj("building_wall", t12, 3, 1.5f, 6);
        Box(wall, 4, 3, 0.5f);
        // The climber's box is solid and these two are triggers, so Physics.CheckTriggers sends
        // OnTriggerEnter to both sides once the climber object's box reaches one, for trigger_stop
        // once the climber is past z 3.75.
        Box(Obj("trigger_stop", t12, 3, 0, 4.5f), 1, 1, 1, true);
        Box(Obj("trigger_box", t12, -3, 0, 0), 1, 1, 1, true);
        GameObject climber = Obj("spider_man_12", t12, 3, 0, 0);
        Box(climber, 0.5f, 0.5f, 0.5f, false, 0.25f);
        Obj("top", climber, 0, 0, 3);
        Obj("back", climber, 0, 0, -3);
        Obj("left", climber, -3, 0, 0);
        Obj("right", climber, 3, 0, 0);
        GameObject movePoint = Obj("move_point", climber);
        GameObject child = Model("climber", movePoint);
        Clips(child, "reset=0.5 move=1~ left=0.5 right=0.5 over_eadge=1");
        MarkerBahaviour12 m12 = climber.AddComponent<MarkerBahaviour12>();
        m12.building_walls = new[] { anchor.transform, wall.transform };
        m12.child = child;
        m12.transform_top_wall = anchor.transform;
        m12.transform_move_point = movePoint.transform;
        m12.transform_over_point = Obj("over_point", t12, 3, 0, 6).transform;
        m12.transform_left_point = Obj("left_point", t12, 3, 0, 0).transform;
        // The left and right points share the climber's start but face -90 and 90 degrees about y.
        m12.transform_left_point.localEulerAngles = new Vector3(0, -90, 0);
        m12.transform_right_point = Obj("right_point", t12, 3, 0, 0).transform;
        m12.transform_right_point.localEulerAngles = new Vector3(0, 90, 0);

        for (int i = 1; i <= 6; i++)
        {
            Target("ImageTarget13_" + i, "013_Marker13_" + i, 13).AddComponent<MarkerBahaviour13>();
        }
        GameObject hero13 = Obj("marker13", null, 9999, 9999, 9999);
        Clips(hero13, "13_Idle1=2~ 13_ShootLeft=3 13_ShootRight=3 13_ShootDown=3 13_Combo=4 13_ShootMiddle=4");
        Model("hero13", hero13);
    }

    static void Prefabs()
    {
        Engine.AddPrefab("Prefabs/ARCamera", () =>
        {
            // Tagged MainCamera so Camera.main finds it, and placed at 0,3,-6 facing the origin,
            // the same aim the camera command gives.
            GameObject camera = Obj("ARCamera", null, 0, 3, -6, "MainCamera");
            camera.AddComponent<Camera>();
            camera.AddComponent<QCARBehaviour>();
            camera.AddComponent<TrackerEventHandler>();
            camera.transform.LookAt(Vector3.zero);
            return camera;
        });
        Engine.AddPrefab("Prefabs/web", () =>
        {
            GameObject web = Model("web", null, "web");
            web.AddComponent<web>();
            return web;
        });
        Engine.AddPrefab("Prefabs/Sphere_light", () =>
        {
            GameObject light = Obj("Sphere_light");
            light.AddComponent<Light>();
            // flash is the default clip with playAutomatically set, so EngineAwake starts it, and
            // as a non-looping clip it ends after 0.3 seconds of advance.
            Animation flash = Clips(light, "flash=0.3");
            flash.clip = "flash";
            flash.playAutomatically = true;
            light.AddComponent<Sphere_light>();
            return light;
        });
        Engine.AddPrefab("Prefabs/marker9spiderman", () =>
        {
            GameObject hero = Model("marker9spiderman");
            // Adds a looping Idle and Run and a one-shot 9_Rotate, then for t 1 to 5 a one-shot
            // Action0t and a looping End_Idle0t, such as Action01 and End_Idle01.
            Clips(hero, "Idle=2~ 9_Rotate=0.3 Run=0.5~" + string.Concat(Enumerable.Range(1, 5).Select(t => " Action0" + t + "=1.5 End_Idle0" + t + "=2~")));
            return hero;
        });
        Engine.AddPrefab("Prefabs/9_enemy1", () =>
        {
            GameObject enemy = Model("9_enemy1", null, "enemy1");
            // The box is 0.6 high and lifted 0.3, so it spans local y 0 to 0.6.
            Box(enemy, 0.3f, 0.6f, 0.3f, false, 0.3f);
            Clips(enemy, string.Join(" ", Enumerable.Range(1, 5).Select(t => "9_" + t + "_Enemy_Walk=1 9_" + t + "_Enemy_Idle=2~ 9_" + t + "_Enemy_Hurt=1")));
            return enemy;
        });
        Engine.AddPrefab("Prefabs/marker13indicator", () => Model("marker13indicator"));
    }
}
