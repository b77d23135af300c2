using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test plays in a fresh working directory (settings and the save are written there) with
/// the scene builders registered as the Example registers them, and the game's statics cleared.
/// </summary>
public abstract class GameTest : IDisposable
{
    private readonly string home = Directory.GetCurrentDirectory();
    private readonly string dir = Path.Combine(Path.GetTempPath(), "journal-test-" + Guid.NewGuid().ToString("N"));

    protected GameTest()
    {
        Directory.CreateDirectory(dir);
        Directory.SetCurrentDirectory(dir);
        Host.Reset();
        Scenes.RegisterAll();
        cInput.Clear();
        GlobalStorage.globalVariables = new System.Collections.Hashtable();
        GlobalStorage.dialogVariables = new System.Collections.Hashtable();
        GlobalStorage.optionsShowing = false;
    }

    public void Dispose()
    {
        Host.Reset();
        Directory.SetCurrentDirectory(home);
        Directory.Delete(dir, true);
    }

    // Loads a scene and runs its first frame.
    protected static void Load(string scene)
    {
        Host.Load(scene);
        Host.Step();
    }

    // Runs Example commands, one a line, and returns what they print.
    protected static string Play(params string[] commands)
    {
        string printed = "";
        foreach (string command in commands) printed += Program.Run(command);
        return printed;
    }

    protected static T Find<T>(string name) where T : Component
    {
        return GameObject.Find(name).GetComponent<T>();
    }

    protected static string Scene { get { return Application.loadedLevelName; } }
}
