// Shared start of each test: a new start of the game in its own empty persistent folder.
using System;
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

    public void Dispose() { try { Directory.Delete(Dir, true); } catch (IOException) { } }
}
