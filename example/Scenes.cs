// Example host playing Unity's part: the prefabs and the three kinds of scene, built in code.
using System;
using System.IO;
using System.Runtime.CompilerServices;
using UnityEngine;

/// <summary>
/// Builds the prefabs and every scene from code and registers the prefabs with Resources. Host
/// installs Build as the loader, so each scene load passes through it.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Dir is the folder of this source file, taken from the compile-time caller path; the asset
    /// and level paths are built from it. current names the last scene requested.
    /// </summary>
    public static string Dir = Path.GetDirectoryName(SourceFile()), current;
    /// <summary>
    /// Build sets this flag and Host.Frames clears it, which lets Frames notice a scene load during
    /// its frames.
    /// </summary>
    public static bool loaded;
    /// <summary>
    /// The prefabs are made on the first Build only and reused by every later scene.
    /// </summary>
    static bool prefabsBuilt;
    static string SourceFile([CallerFilePath] string f = "") => f;
    /// <summary>
    /// Finds only a prefab that is already registered, so Prefabs registers each referenced prefab
    /// before the prefabs that use it.
    /// </summary>
    static GameObject Prefab(string n) => (GameObject)Resources.Load(n);

    static GameObject Make(string n, GameObject p = null, float x = 0, float y = 0, int layer = 0)
    {
        var g = new GameObject(n);
        g.layer = layer;
        // Offsets are measured from the parent's world position: Make("Star1", st, -0.5f, -1) with
        // st at the origin lands at (-0.5, -1, 0). The z value is the parent's.
        g.transform.position = (p ? p.transform.position : Vector3.zero) + new Vector3(x, y, 0);
        if (p) g.transform.parent = p.transform;
        return g;
    }

    static T Add<T>(GameObject g, Action<T> set = null) where T : Component
    {
        var c = g.AddComponent<T>();
        // The setter runs before Add returns, so the component's fields are filled in before the
        // caller wires other objects to it.
        if (set != null) set(c);
        return c;
    }

    static GameObject Art(string n, GameObject p = null, float x = 0, float y = 0, int layer = 0)
    {
        var g = Make(n, p, x, y, layer);
        Add<Renderer>(g);
        return g;
    }

    static GameObject Box(GameObject g, float w, float h, bool trig = false)
    {
        Add<BoxCollider>(g, b => { b.size = new Vector3(w, h, 1); b.isTrigger = trig; });
        return g;
    }

    static Rigidbody Body(GameObject g, bool kin) => Add<Rigidbody>(g, r => r.isKinematic = kin);
    static PackedSprite Sprite(GameObject g) => Add<PackedSprite>(g, s => s.width = 1);
    static GameObject Register(GameObject g, string path = null) { Resources.Register(path ?? g.name, g); return g; }

    public static void Build(string n)
    {
        if (!prefabsBuilt) { prefabsBuilt = true; Prefabs(); }
        current = n; loaded = true;
        // When no theme is stored, theme 1's name is stored before any scene is built.
        if (PlayerPrefs.GetString(Prefs.THEME_TO_LOAD) == "") PlayerPrefs.SetString(Prefs.THEME_TO_LOAD, Prefs.THEME1_NAME);
        // Any name starting with "level" becomes a level scene read from its file. An unknown name
        // only prints a message and builds nothing, yet current is still set to it.
        if (n == "MainMenu") Menu();
        else if (n == "LevelBuilder") Builder();
        else if (n.StartsWith("level")) LevelScene(n);
        else Console.WriteLine("no such scene: " + n);
    }

    /// <summary>
    /// The order matters because Prefab finds only registered objects. Bounce and CrateBits come
    /// from the first loop, Explosion is built before Barrel and Grenade, and Bullet is built
    /// before Buckshot, which holds it as its projectile prefab.
    /// </summary>
    static void Prefabs()
    {
        foreach (var n in new[] { "Spatter", "Bounce", "CrateBits", "theme_1", "theme_2", "theme_3", "theme_4", "menu_small", "menu_large", "platform_mac" })
            Register(Art(n));
        var ex = Art("Explosion"); Add<Explosion>(ex); Register(ex);
        var pt = Make("Points"); Add<PointsDisplay>(pt); Add<SpriteText>(pt); Register(pt);
        var mt = Box(Art("MoveTarget"), 1, 1, true); Add<MoveTarget>(mt); Add<MouseMoveable>(mt); Register(mt);
        var st = Make("Stars");
        Add<MainMenuStar>(st, m => { m.star1 = Sprite(Make("Star1", st, -0.5f, -1)); m.star2 = Sprite(Make("Star2", st, 0, -1)); m.star3 = Sprite(Make("Star3", st, 0.5f, -1)); });
        Register(st);
        var pl = Make("Player"); Add<LevelSaveable>(pl); Add<ProjectileManager>(pl); Art("Gun", pl); Register(pl);
        ZombiePrefab("Zombie", true, false); ZombiePrefab("ArmoredZombie", true, true);
        // The small large zombie is built unregistered and then registered under the path
        // "_small/ZombieLarge", apart from the plain "ZombieLarge" prefab.
        ZombiePrefab("ZombieLarge", false, false); Register(ZombiePrefab("ZombieLarge_small", false, false, false), "_small/ZombieLarge");
        var zw = Box(Make("ZombieWalk", null, 0, 0, 10), 1, 2, true); Body(zw, true);
        // The walker aims at a WalkTo point four units to its right. Its Walker sprite and Head
        // are on layer 10, like the zombie prefabs.
        var w = Add<ZombieWalk>(zw, x => { x.walkToPos = Make("WalkTo", zw, 4).transform; x.zombieSpawnPos = Make("Spawn", zw).transform; x.ps = Sprite(Art("Walker", zw, 0, 0, 10)); });
        Add<ZombieHead>(Box(Art("Head", zw, 0, 1.5f, 10), 1, 1, true), h => h.zombieWalk = w);
        Register(zw);
        // Barrel, Crate and CrateBreakable get solid colliders, non-kinematic bodies and
        // LevelSaveable. The barrel's explosion is the Explosion prefab built above.
        var br = Box(Art("Barrel"), 1, 1.4f); Body(br, false); Add<LevelSaveable>(br); Add<Barrel>(br, b => b.explosion = ex); Register(br);
        var cr = Box(Art("Crate"), 1.5f, 1.5f); Body(cr, false); Add<LevelSaveable>(cr); Add<Crate>(cr); Register(cr);
        var cb = Box(Art("CrateBreakable"), 1.5f, 1.5f); Body(cb, false); Add<LevelSaveable>(cb); Add<CrateBreakable>(cb, c => c.breakParticlePrefab = Prefab("CrateBits")); Register(cb);
        // Both platforms are on layer 8. The moving platform's second position is four units
        // right. The triggered platform's second position is four units up, and its Switch sits
        // three units left and two up.
        var mp = Box(Art("MovingPlatform", null, 0, 0, 8), 4, 0.5f); Add<MovingPlatform>(mp, m => m.position2 = Make("Position2", mp, 4).transform); Register(mp);
        var tp = Box(Art("TriggerMovingPlatform", null, 0, 0, 8), 4, 0.5f);
        Add<TriggerMovingPlatform>(tp, m => m.position2 = Make("Position2", tp, 0, 4).transform);
        Add<TriggerMovingPlatformTrig>(Box(Art("Switch", tp, -3, 2, 8), 0.6f, 0.6f));
        Register(tp);
        var bo = Prefab("Bounce");
        var bp = Add<Projectile>(Shot("Bullet"), p => p.bouncePrefab = bo);
        Register(bp.gameObject);
        Register(Add<ProjectileBuck>(Shot("Buckshot"), p => { p.bouncePrefab = bo; p.projectilePrefab = bp; }).gameObject);
        Register(Add<ProjectileGrenade>(Shot("Grenade"), p => { p.bouncePrefab = bo; p.explosion = ex; }).gameObject);
    }

    static GameObject Shot(string n)
    {
        var g = Box(Art(n, null, 0, 0, 9), 0.3f, 0.3f);
        Body(g, false).mass = 12; Add<AudioSource>(g);
        return g;
    }

    /// <summary>
    /// With saved false there is no LevelSaveable, so both large zombies go without it. armor adds
    /// kinematic armour and helmet bodies and a static armour object. With register false the
    /// zombie is returned unregistered.
    /// </summary>
    static GameObject ZombiePrefab(string n, bool saved, bool armor, bool register = true)
    {
        var g = Box(Make(n, null, 0, 0, 10), 1, 2, true); Body(g, true);
        var z = Add<Zombie>(g);
        if (saved) Add<LevelSaveable>(g);
        var torso = Art("Torso", g, 0, 0, 10); var head = Box(Art("Head", g, 0, 1.5f, 10), 1, 1, true);
        // Head and torso are kinematic bodies. The head is also a one-unit trigger box, 1.5 units
        // up, that points back to its zombie.
        Body(torso, true); Body(head, true);
        z.zombieHead = Add<ZombieHead>(head, h => h.zombie = z);
        z.headSprite = Sprite(head); z.torsoSprite = Sprite(torso);
        z.headJoint = Add<HingeJoint>(head); z.bodyJoints = new[] { Add<HingeJoint>(torso) };
        z.bloodyClothes = new[] { Sprite(Art("Clothes", g, 0, -0.5f, 10)) };
        var neck = Make("Neck", g, 0, 1, 10); Add<ParticleEmitter>(neck); z.bloodParticle = Add<NeckFountain>(neck);
        z.spatterEffect = Prefab("Spatter");
        if (armor)
        {
            z.hasArmor = true;
            z.armor = new[] { Body(Art("Armor", g, 0, 0, 10), true) };
            z.helmet = Body(Art("Helmet", g, 0, 2.1f, 10), true);
            z.staticArmor = Art("BodyArmor", g, 0, 0, 10);
        }
        return register ? Register(g) : g;
    }

    static void Menu()
    {
        var mg = Make("MainMenu"); Add<AudioSource>(mg);
        var mm = Add<MainMenu>(mg);
        // Every menu button calls a MainMenu method by name. In the EZ GUI stub, Tap sends that
        // name as a message to the target's GameObject.
        Func<string, GameObject, float, float, string, GameObject> btn = (n, p, x, y, m) =>
        {
            var g = Art(n, p, x, y);
            Add<UIButton>(g, b => { b.scriptWithMethodToInvoke = mm; b.methodToInvoke = m; });
            return g;
        };
        var main = mm.mainPanel = Make("MainPanel");
        Add<IncreaseButtonArea>(Box(btn("Play", main, 0, 2, "ShowThemeSelect"), 4, 1));
        btn("Deluxe", main, 0, 0, "GetDeluxeVersion");
        btn("Leaderboard", main, 0, -2, "GameCenter");
        Add<MoveObjectByPlatform>(btn("MoreGames", main, 0, -4, "ShowMoreGames"), o => o.macOffset = new Vector3(0, -1, 0));
        mm.soundSetting = Add<UIStateToggleBtn>(Art("Sound", main, 8, -6), b => { b.scriptWithMethodToInvoke = mm; b.methodToInvoke = "UpdateSoundSetting"; });
        Add<OpenFeintButton>(Art("OpenFeint", main, -8, -6));
        var th = mm.themeSelectPanel = Make("ThemePanel");
        string[] tn = { "Theme1", "Theme1Ch2", "Theme2", "Theme2Ch2", "Theme3", "Theme4" };
        string[] tm = { "1", "1Chapter2", "2", "2Chapter2", "3", "4" };
        for (int i = 0; i < 6; i++)
        {
            // Six theme buttons sit in two rows of three. x is -6, 0 or 6 by i % 3, and y is 3 for
            // the first row and -3 for the second. i = 1 calls "SetTheme1Chapter2AndPanel".
            var b = btn(tn[i], th, -6 + i % 3 * 6, i < 3 ? 3 : -3, "SetTheme" + tm[i] + "AndPanel");
            var sc = Add<SpriteText>(Make(tn[i] + "Score", b, 0, -1));
            var sr = Add<SpriteText>(Make(tn[i] + "Stars", b, 1, -2));
            var sp = Add<ThemeStarPosition>(Make(tn[i] + "Star", b, 0, -2), s => { s.numbers = sr; s.sprite = Sprite(s.gameObject); });
            Add<ThemeButton>(b, t =>
            {
                // The theme name takes the first character of the suffix, so "2Chapter2" gives
                // "theme_2", and any longer suffix means chapter "2". The lambda reads the shared
                // loop variable i, which is correct only because the setter runs at once inside
                // Add.
                t.themeName = "theme_" + tm[i][0]; t.chapterString = tm[i].Length > 1 ? "2" : "";
                // Stars needed to unlock each theme, by index: the first two need none, the next
                // two need 20, and the last two need 40 and 60.
                t.starUnlockCount = new[] { 0, 0, 20, 20, 40, 60 }[i];
                t.totalScore = sc; t.totalStars = sr; t.star = sp;
            });
        }
        var ls = mm.levelSelectPanel = Make("LevelSelectPanel");
        mm.levelSelectRight = btn("Next", ls, 12, 0, "SetNextLevelPanel");
        mm.levelSelectLeft = btn("Previous", ls, -12, 0, "SetPreviousLevelPanel");
        mm.pageDisplay = new PackedSprite[3];
        var pages = new GameObject[3];
        for (int p = 0; p < 3; p++)
        {
            mm.pageDisplay[p] = Sprite(Make("Page" + (p + 1), ls, p - 1, -8));
            pages[p] = Make("Levels" + (p + 1) + "Panel", ls);
            for (int k = 0; k < 20; k++)
            {
                // Three pages of twenty levels, numbered from 1, in five columns and four rows.
                // For p = 1, k = 7 this gives Level28 at x = -6 + 2*3 = 0, y = 5 - 1*3 = 2.
                int n = p * 20 + k + 1;
                var g = btn("Level" + n, pages[p], -6 + k % 5 * 3, 5 - k / 5 * 3, "PlayLevel");
                // The target becomes the button's own LevelButton, so PlayLevel is sent to this
                // button's GameObject instead of MainMenu's.
                g.GetComponent<UIButton>().scriptWithMethodToInvoke = Add<LevelButton>(g, l => l.levelNumber = n);
            }
        }
        mm.panelLevels1 = pages[0]; mm.panelLevels2 = pages[1]; mm.panelLevels3 = pages[2];
        mm.starsPrefab = Prefab("Stars");
        mm.themeBackground = Art("ThemeBackground");
        mm.buttonPressSound = Make("ButtonSound"); Add<AudioSource>(mm.buttonPressSound);
        var bg = Make("MenuBackground");
        Add<MainMenuLoadBackground>(bg, b => { b.smallBackground = "menu_small"; b.largeBackground = "menu_large"; });
        Add<ScaleBackground>(bg);
        Add<LoadPlatformPrefab>(Make("Platform"), l => l.mac = "platform_mac");
        Add<AdController>(Make("Ads")); Add<GRGameCenter>(Make("GameCenter")); Add<UIManager>(Make("UIManager"));
    }

    /// <summary>
    /// Shared by the builder and level scenes. Edit mode lifts the camera to y 8 and widens its
    /// view to size 12; play mode keeps it at the origin with size 10.
    /// </summary>
    static void Core(bool edit)
    {
        var lv = Add<Level>(Make("Level"));
        var cp = lv.levelCompletePanel = Make("CompletePanel");
        var sd = Make("CompleteStars", cp);
        Add<InGameStarDisplay>(sd, d => { d.star1 = Sprite(Make("Star1", sd, -1)); d.star2 = Sprite(Make("Star2", sd)); d.star3 = Sprite(Make("Star3", sd, 1)); });
        lv.levelFailedPanel = Make("FailedPanel");
        cp.SetActiveRecursively(false); lv.levelFailedPanel.SetActiveRecursively(false);
        Add<LevelSettings>(Make("LevelSettings"));
        var bg = Make("LevelBackground");
        Add<LevelBackground>(bg, b => { b.flash = Art("Flash", bg); b.flash.active = false; });
        Add<ScoreManager>(Make("ScoreManager"), s => { s.scoreText = Add<SpriteText>(Make("Score", null, -10, 9)); s.pointsPrefab = Prefab("Points"); });
        var zs = Make("ZombieSound"); Add<AudioSource>(zs);
        Add<ZombieManager>(Make("ZombieManager"), z => z.zombieSounds = new[] { zs });
        Add<DrawGrid>(Make("DrawGrid"));
        var cam = Make("Camera");
        cam.transform.position = new Vector3(0, edit ? 8 : 0, -10);
        Add<Camera>(cam, c => c.orthographicSize = edit ? 12 : 10);
    }

    static void Builder()
    {
        string[] o = { "Player", "Zombie", "ArmoredZombie", "ZombieWalk", "Barrel", "Crate", "CrateBreakable", "MovingPlatform", "TriggerMovingPlatform" };
        Add<InGameEditorGUI>(Make("Editor"), e => { e.ObjectPrefabs = Array.ConvertAll(o, Prefab); e.movingTarget = Prefab("MoveTarget"); });
        Core(true);
    }

    static Transform Wall(string n, GameObject p, float x, float y, float w, float h) => Box(Art(n, p, x, y, 8), w, h).transform;

    /// <summary>
    /// Level scenes add start handling and walls around the play area, then load the level file
    /// named after the scene. A missing file only prints its path.
    /// </summary>
    static void LevelScene(string n)
    {
        Core(false);
        Add<BuildSceneStart>(Make("BuildSceneStart"));
        var w = Make("Walls");
        Add<ScaleLevelBackground>(w, s =>
        {
            // The walls are one unit thick. The sides are at x ±14 and 22 high, and the top and
            // bottom are at y ±10.5 and 30 wide.
            s.leftObject = Wall("Left", w, -14, 0, 1, 22); s.rightObject = Wall("Right", w, 14, 0, 1, 22);
            s.topObject = Wall("Top", w, 0, 10.5f, 30, 1); s.bottomObject = Wall("Bottom", w, 0, -10.5f, 30, 1);
        });
        var f = Dir + "/StupidZombieLevelBuilder/Levels/" + n;
        if (File.Exists(f)) Level.LoadLevelFromJSON(File.ReadAllText(f), false);
        else Console.WriteLine("level file missing: " + f);
    }
}
