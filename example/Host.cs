// Example host playing Unity's part: the player's actions and what the screen shows.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

public static class Host
{
    static List<string> consoleLines = new List<string>();

    /// <summary>
    /// Starts a scene from nothing. The engine is reset and the screen size set, and Scenes.Build
    /// is installed as the loader so later Application.LoadLevel calls rebuild through it. One
    /// frame runs before the screen is read.
    /// </summary>
    public static string Open(string scene, int width = 1024, int height = 768) => Run(() =>
    {
        Engine.Reset();
        UnityEngine.Screen.width = width; UnityEngine.Screen.height = height;
        Application.dataPath = Scenes.Dir + "/StupidZombieLevelBuilder/Assets";
        Application.loader = Scenes.Build;
        Scenes.Build(scene);
        Engine.StartScene();
        Engine.Frame();
    });

    /// <summary>
    /// Splits an action into a verb and the rest: "touch 512 672" gives verb "touch", r "512 672"
    /// and p {"512","672"}. Each handled verb sets input state and runs frames inside Run, so the
    /// reply is the screen afterwards.
    /// </summary>
    public static string Do(string action)
    {
        var w = action.Trim().Split(' ', 2);
        string r = w.Length > 1 ? w[1].Trim() : "";
        var p = r.Split(' ');
        try
        {
            switch (w[0])
            {
                case "scene": return Run(() => { Application.LoadLevel(r); Frames(1); });
                case "tap":
                    var g = GameObject.Find(r);
                    var b = g ? g.GetComponent<UIButton>() : null;
                    if (!b) return "no button: " + r;
                    return Run(() => { b.Tap(); Frames(1); });
                case "key":
                    // An unknown key name breaks out of the switch, giving the unknown-action
                    // reply.
                    if (!Enum.TryParse(r, true, out KeyCode k)) break;
                    Input.keysDown.Add(k);
                    return Run(() => Frames(1));
                case "click": GUI.clicks.Add(r); return Run(() => Frames(1));
                case "type":
                    // The last space splits the field from its value, so "type X -4" stores "-4"
                    // for field "X". With no space, i is -1 and Substring throws an
                    // ArgumentException, so the reply is "bad action".
                    int i = r.LastIndexOf(' ');
                    GUI.typed[r.Substring(0, i)] = r.Substring(i + 1);
                    return Run(() => Frames(1));
                // A touch also counts as a drag: it sets the press flag, then falls through to
                // hold the pointer down and move it.
                case "touch": Input.mouseDown = true; goto case "drag";
                case "drag":
                    Input.mouseHeld = true;
                    Input.mousePosition = new Vector3(Number(p[0]), Number(p[1]), 0);
                    return Run(() => Frames(1));
                case "release": Input.mouseUp = true; Input.mouseHeld = false; return Run(() => Frames(1));
                // Seconds become frames at 60 per second, rounded up: "wait 0.5" runs 30 frames
                // and "wait 0.02" runs 2.
                case "wait": return Run(() => Frames((int)Math.Ceiling(Number(r) * 60)));
            }
        }
        catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException) { return "bad action: " + action; }
        return "unknown action: " + action;
    }

    static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);
    /// <summary>
    /// Rounds to one decimal and adds 0, so a negative zero such as -0.04 rounded prints as "0"
    /// rather than "-0".
    /// </summary>
    static string Format(float f) => (Math.Round(f, 1) + 0).ToString(CultureInfo.InvariantCulture);

    /// <summary>
    /// Build sets Scenes.loaded, so clearing it first shows whether these frames loaded a scene. If
    /// one did, an extra frame runs so the new scene has had a frame before it is shown.
    /// </summary>
    static void Frames(int n)
    {
        Scenes.loaded = false;
        for (int i = 0; i < n; i++) Engine.Frame();
        if (Scenes.loaded) Engine.Frame();
    }

    /// <summary>
    /// Console output written during the action is kept for Screen, trimmed and without blank
    /// lines. The old writer is restored even when the action throws.
    /// </summary>
    static string Run(Action a)
    {
        var o = Console.Out; var sw = new StringWriter();
        Console.SetOut(sw);
        try { a(); } finally { Console.SetOut(o); }
        consoleLines = sw.ToString().Split('\n').Select(l => l.TrimEnd()).Where(l => l != "").ToList();
        return Screen();
    }

    public static string Screen()
    {
        // A GUI draw starting with "window " opens a new line, and any other draw is appended to
        // the last line with " | ". The first draw always opens a line.
        var o = new List<string> { "scene " + Scenes.current + ", time " + Format(Time.time) };
        foreach (var d in GUI.drawn)
            if (d.StartsWith("window ") || o.Count == 1) o.Add(d);
            else o[o.Count - 1] += " | " + d;
        foreach (var g in Engine.objects.ToArray())
            if (g && g.active && !Folded(g)) { var s = Line(g); if (s != null) o.Add(s); }
        // Only scenes that hold a ZombieManager get the score, shots, zombies and camera line.
        if (UnityEngine.Object.FindObjectOfType(typeof(ZombieManager)))
        {
            var c = Camera.main.transform.position;
            o.Add("score " + ScoreManager.score + ", shots " + ProjectileManager.shotsLeft + ", zombies " + ZombieManager.GetZombieCount()
                + ", camera " + Format(c.x) + "," + Format(c.y) + (LevelBackground.instance.flash.active ? ", flash" : ""));
        }
        int n = Gizmos.drawn.Count(d => d.StartsWith("line"));
        if (Gizmos.drawn.Count > 0) o.Add("gizmos: " + n + " lines" + string.Concat(Gizmos.drawn.Where(d => !d.StartsWith("line")).Select(d => "; " + d)));
        o.AddRange(consoleLines.Select(l => "console: " + l));
        o.AddRange(Application.openedURLs.Select(u => "url: " + u));
        return string.Join("\n", o);
    }

    static bool ShowsPosition(GameObject g) => g.GetComponent<LevelSaveable>() || g.GetComponent<Zombie>() || g.GetComponent<Projectile>() || g.name.EndsWith("(Clone)");
    static bool ShowsChildren(GameObject g) => ShowsPosition(g) || g.GetComponent<LevelButton>() || g.GetComponent<ThemeButton>() || g.GetComponent<MainMenuStar>() || g.GetComponent<InGameStarDisplay>();

    /// <summary>
    /// Returns true when any ancestor shows its children, so each object appears once: in its own
    /// line or folded into that ancestor's line.
    /// </summary>
    static bool Folded(GameObject g)
    {
        for (var t = g.transform.parent; t; t = t.parent) if (ShowsChildren(t.gameObject)) return true;
        return false;
    }

    /// <summary>
    /// Builds one object's line, or null. An object that shows children gathers texts, sprite
    /// states and blood from its whole subtree; other objects read only their own components.
    /// </summary>
    static string Line(GameObject g)
    {
        var t = g.transform; bool deep = ShowsChildren(g);
        bool pos = ShowsPosition(g);
        string s = g.name, stars = "";
        if (pos) s += " " + Format(t.position.x) + "," + Format(t.position.y) + (Format(t.eulerAngles.z) != "0" ? " rot " + Format(t.eulerAngles.z) : "");
        int len = s.Length;
        foreach (var x in deep ? g.GetComponentsInChildren<SpriteText>() : new[] { g.GetComponent<SpriteText>() })
            if (x) s += " \"" + x.Text + "\"";
        foreach (var x in deep ? g.GetComponentsInChildren<PackedSprite>() : new[] { g.GetComponent<PackedSprite>() })
            if (x && x.anim != null)
                if (x.anim.EndsWith("star")) stars += x.anim == "star" ? "*" : "-";
                else s += " " + x.anim + (x.reversed ? " reversed" : "");
        if (stars != "") s += " stars " + stars;
        if (deep) foreach (var x in g.GetComponentsInChildren<ParticleEmitter>()) if (x.emit) s += " blood";
        var b = g.GetComponent<UIButton>();
        if (b) s += b is UIStateToggleBtn tg ? " toggle " + tg.StateNum : b.controlIsEnabled ? " button" : " button disabled";
        var tb = g.GetComponent<ThemeButton>();
        if (tb) s += ", star at x " + Format(tb.star.sprite.transform.position.x);
        var z = g.GetComponent<Zombie>();
        if (z && z.hasArmor) s += (z.helmet.isKinematic ? " helmet" : "") + (z.staticArmor.active ? " armour" : "");
        // Layer 10 is the layer Scenes builds zombies on. A positioned object there that is
        // neither a Zombie nor a ZombieWalk is reported as dead.
        if (pos && g.layer == 10 && !z && !g.GetComponent<ZombieWalk>()) s += " dead";
        if (g.name == "ThemeBackground") { var c = g.renderer.material.color; s += " colour " + Format(c.r) + "," + Format(c.g) + "," + Format(c.b); }
        if (g.GetComponent<MainMenu>()) s += g.audio.isPlaying ? " music playing" : " music stopped";
        if (g.GetComponent<ScaleBackground>()) s += " scale " + Format(t.localScale.x);
        // An object with no position and nothing added after its name is left out, unless its name
        // ends in "Panel".
        return pos || s.Length > len || g.name.EndsWith("Panel") ? s : null;
    }
}
