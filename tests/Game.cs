// Shared start of each test: a new start of the game in its own empty persistent folder.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Game : IDisposable
{
    protected readonly string Dir = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));

    /// <summary>Starts the game (level 0) in this test's folder.</summary>
    protected void Start(int seed = 1) { Host.Start(Dir, seed); }

    protected static string Run(params string[] lines)
    {
        string shown = "";
        foreach (var line in lines) shown += Host.Execute(line);
        return shown;
    }

    protected static T Find<T>(string name) where T : Component { return Host.Any(name).GetComponent<T>(); }
    protected static bool Active(string name) { var go = Host.Any(name); return go != null && go.activeInHierarchy; }
    protected static string Text(string name) { return Find<UILabel>(name).text; }
    protected static int Pref(string key) { return PlayerPrefs.GetInt(key); }

    /// <summary>What the game logs while run runs.</summary>
    protected static string Logged(Action run)
    {
        var log = new StringWriter();
        var console = Console.Out;
        Console.SetOut(log);
        try { run(); } finally { Console.SetOut(console); }
        return log.ToString();
    }

    /// <summary>An achievement file of the persistent folder, read as the game reads it.</summary>
    protected static List<Achievement> Load(string file)
    {
        FileUtility.s_FileName = file;
        return SerializeJsonUtility.JsonToClasseList<Achievement>(FileUtility.ReadFile(true));
    }

    public void Dispose() { try { Directory.Delete(Dir, true); } catch (IOException) { } }
}
