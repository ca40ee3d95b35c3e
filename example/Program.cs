// The game host: does the engine's part (the level table, loading level 0, the frames) and the player's
// (clicks, touches, tilts, keys, waiting), read as typed commands, one a line. See README for the list.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;

public static class Host
{
    /// <summary>
    /// Commands come from the file named on the command line or from standard input; the data
    /// folder comes from --data, else the GAME_DATA variable, else a "persistent" folder under the
    /// working directory.
    /// </summary>
    public static void Main(string[] args)
    {
        Console.OutputEncoding = Encoding.UTF8;
        string data = Environment.GetEnvironmentVariable("GAME_DATA"), file = null;
        for (int i = 0; i < args.Length; i++)
        {
            // Any argument other than --data and its value is taken as the command file, so with
            // several the last one wins.
            if (args[i] == "--data" && i + 1 < args.Length) data = args[++i];
            else file = args[i];
        }
        Start(data ?? Path.Combine(Directory.GetCurrentDirectory(), "persistent"));
        TextReader input = file != null ? new StreamReader(file) : Console.In;
        string line;
        while ((line = input.ReadLine()) != null)
        {
            line = line.Trim();
            // Blank lines and lines starting with # are skipped without echo; every other line is
            // echoed with "> " before its output, so each command sits above what it printed.
            if (line.Length == 0 || line.StartsWith("#")) continue;
            Console.WriteLine("> " + line);
            if (line == "quit") break;
            // A missing argument (an index past the split words) or an unparsable number is
            // reported as a bad command, and reading goes on.
            try { Console.Write(Execute(line)); }
            catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException) { Console.WriteLine("bad command (see README): " + line); }
        }
        PlayerPrefs.Save();
    }

    /// <summary>A start of the game: the persistent folder given, the level table registered, level 0 loaded.</summary>
    public static void Start(string persistentDataPath, int? seed = null)
    {
        Engine.Reset(Path.GetFullPath(persistentDataPath), seed);
        Levels.Register();
        Engine.LoadLevel(0);
    }

    /// <summary>Carries out one command and returns what it shows.</summary>
    public static string Execute(string line)
    {
        string[] a = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        // Third word onward, rejoined with single spaces, for set: "set title big  red" gives rest
        // "big red".
        string rest = a.Length > 2 ? string.Join(" ", a.Skip(2)) : "";
        GameObject go;
        switch (a[0])
        {
            case "load": Engine.LoadLevel(int.Parse(a[1])); return "level " + Application.loadedLevel + " " + Application.loadedLevelName + "\n";
            case "wait": Engine.Run(Float(a[1])); return "";
            // A click needs an active object with no disabled collider. It sends OnClick to the
            // object, then to the inspector wires, then runs one frame so the effects show.
            case "click":
                go = GameObject.Find(a[1]);
                if (go == null) return "no active object " + a[1] + "\n";
                var col = go.collider;
                if (col != null && !col.enabled) return a[1] + " is disabled\n";
                go.SendMessage("OnClick");
                Fire(go, null);
                Engine.Step();
                return "";
            case "send":
                // Unlike click, send and slide also reach inactive objects through Any. Words from
                // the fourth on become one argument, so "send Hero SetSpeed 2.5" passes float 2.5.
                go = Any(a[1]);
                if (go == null) return "no object " + a[1] + "\n";
                go.SendMessage(a[2], a.Length > 3 ? Arg(string.Join(" ", a.Skip(3))) : null);
                Engine.Step();
                return "";
            case "slide":
                go = Any(a[1]);
                if (go == null) return "no object " + a[1] + "\n";
                // The slider's value is set first, and then the wires registered for the slider
                // fire.
                go.GetComponent<UISlider>().value = Float(a[2]);
                Fire(go, null);
                Engine.Step();
                return "";
            case "touch": Engine.Touch(new Vector3(Float(a[1]), Float(a[2]), 0)); Engine.Step(); return "";
            case "release": Engine.Release(); Engine.Step(); return "";
            case "key": Engine.PressKey(a[1]); Engine.Step(); return "";
            case "tilt": Engine.Tilt(Float(a[1])); return "";
            case "pause": Engine.ApplicationPause(true); return "";
            case "resume": Engine.ApplicationPause(false); return "";
            case "get": return a[1] + " = " + (PlayerPrefs.HasKey(a[1]) ? Pref(a[1]) : "(none)") + "\n";
            case "set":
                // Arg picks the stored type: "3" is saved as an int, "3.5" as a float, and
                // anything else as a string.
                object v = Arg(rest);
                if (v is int) PlayerPrefs.SetInt(a[1], (int)v);
                else if (v is float) PlayerPrefs.SetFloat(a[1], (float)v);
                else PlayerPrefs.SetString(a[1], (string)v);
                return "";
            case "show":
                go = Any(a[1]);
                return go == null ? "no object " + a[1] + "\n" : Show(go);
            case "list":
                // Matches by name or by tag among live objects, inactive ones included, and gives
                // one Show line for each.
                return string.Concat(Engine.Live().Where(g => g.name == a[1] || g.tag == a[1]).Select(Show));
            default: return "unknown command " + a[0] + "\n";
        }
    }

    static void Fire(GameObject source, object arg)
    {
        List<KeyValuePair<GameObject, string>> wires;
        // The list is copied before the loop, so a called method that wires more to the same
        // source does not break it. Targets that test false are skipped.
        if (Scene.Wires.TryGetValue(source, out wires))
            foreach (var w in wires.ToList()) if (w.Key) w.Key.SendMessage(w.Value, arg);
    }

    /// <summary>The object of that name, the active one first.</summary>
    public static GameObject Any(string name)
    {
        var all = Engine.Live().Where(g => g.name == name).ToList();
        return all.FirstOrDefault(g => g.activeInHierarchy) ?? all.FirstOrDefault();
    }

    /// <summary>
    /// Uses the invariant culture, so "0.5" parses with a dot whatever the machine's locale.
    /// </summary>
    static float Float(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

    static object Arg(string s)
    {
        int i; float f;
        // Int is tried first so that "3" stays an int. "1e3" fails as an int and becomes float
        // 1000.
        if (int.TryParse(s, out i)) return i;
        if (float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out f)) return f;
        return s;
    }

    static string Pref(string key)
    {
        // Probes the stored type with defaults a stored value is unlikely to equal: a string if
        // the read differs from its default, else an int if it differs from int.MinValue, else a
        // float shown with an f suffix.
        if (PlayerPrefs.GetString(key, "\u0001") != "\u0001") return "\"" + PlayerPrefs.GetString(key) + "\"";
        if (PlayerPrefs.GetInt(key, int.MinValue) != int.MinValue) return PlayerPrefs.GetInt(key).ToString();
        return PlayerPrefs.GetFloat(key).ToString(CultureInfo.InvariantCulture) + "f";
    }

    public static string Show(GameObject go)
    {
        // Name, tag unless Untagged, active state and transform, then one clause for each kind of
        // component the object has.
        var s = new StringBuilder(go.name + (go.tag != "Untagged" ? " [" + go.tag + "]" : "") + (go.activeInHierarchy ? " active" : " inactive")
            + " at " + go.transform.position + " local " + go.transform.localPosition + " scale " + go.transform.localScale + " rotation " + go.transform.eulerAngles);
        var label = go.GetComponent<UILabel>(); if (label) s.Append(" text \"" + label.text + "\"");
        var sprite = go.GetComponent<UISprite>(); if (sprite) s.Append(" sprite \"" + sprite.spriteName + "\" fill " + sprite.fillAmount);
        var widget = go.GetComponent<UIWidget>(); if (widget) s.Append(" alpha " + widget.alpha);
        var slider = go.GetComponent<UISlider>(); if (slider) s.Append(" value " + slider.value);
        var button = go.GetComponent<UIButton>(); if (button) s.Append(button.isEnabledLook ? " look enabled" : " look disabled");
        var click = go.GetComponent<UIPlaySound>(); if (click) s.Append(" click volume " + click.volume);
        var col = go.collider; if (col) s.Append(col.enabled ? " collider on" : " collider off");
        var audio = go.GetComponent<AudioSource>(); if (audio) s.Append(" volume " + audio.volume + (audio.isPlaying ? " playing" : ""));
        var look = go.renderer; if (look && look.material.mainTexture) s.Append(" texture \"" + look.material.mainTexture.name + "\"");
        var anim = go.GetComponent<Animator>(); if (anim) s.Append(" animator " + string.Join(",", anim.parameters.Select(p => p.Key + "=" + p.Value)));
        return s.Append("\n").ToString();
    }
}
