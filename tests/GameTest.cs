// Test base: each test starts the example's own host with a fresh PlayerPrefs file, and drives it as a player would.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
    readonly string prefs = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".txt");
    readonly TextWriter console = Console.Out;
    protected readonly StringWriter output = new StringWriter();

    protected GameTest()
    {
        Environment.SetEnvironmentVariable("PLAYERPREFS_PATH", prefs);
        Console.SetOut(output);
        Application.reachabilityOverride = null;
        Restart();
    }

    /// <summary>Starts the program again (the menu), as quitting and running the example does.</summary>
    protected void Restart()
    {
        UnityEngine.Random.InitState(7);
        Host.Start();
        Engine.Frame();
    }

    /// <summary>Loads the game; with skipIntro the intro is marked as seen first.</summary>
    protected GameScene StartGame(bool skipIntro = true)
    {
        if (skipIntro) { PlayerPrefs.SetInt("tutor_", 1); PlayerPrefs.SetString("tutor", "true"); }
        Cmd("load game");
        Cmd("wait 0.1");
        return GameScene.Current;
    }

    protected void Cmd(string line) { Assert.True(Host.Execute(line)); Assert.Null(Host.LastError); }
    protected static GameObject Get(string name) { return Host.Get(name); }
    protected string Screen() { return Host.Screen(); }
    protected void NoErrors() { Assert.Empty(Engine.Errors); }

    public void Dispose()
    {
        Console.SetOut(console);
        File.Delete(prefs);
    }
}
