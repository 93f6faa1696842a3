using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from an empty engine world with its own prefs file, and plays the scene that
/// example/ builds through the host's frames, touches and buttons.
/// </summary>
public abstract class SceneTest : IDisposable
{
    readonly string prefsFile = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N") + ".txt");

    protected SceneTest()
    {
        Environment.SetEnvironmentVariable("UNITY_PLAYERPREFS_FILE", prefsFile);
        EngineHost.Reset();
        EngineHost.SetDevelopmentBuild(false);
        UnityEngine.Random.InitState(7);
    }

    public void Dispose()
    {
        EngineHost.Reset();
        File.Delete(prefsFile);
    }

    /// <summary>Loads the scene and runs its first frame.</summary>
    protected static void Load()
    {
        GameScene.Load();
        Program.Frame();
    }

    /// <summary>Saves the prefs as a quit would, empties the world and loads the scene again.</summary>
    protected static void Relaunch()
    {
        PlayerPrefs.Save();
        EngineHost.Reset();
        Load();
    }

    protected static T Find<T>() where T : UnityEngine.Object { return (T)UnityEngine.Object.FindObjectOfType(typeof(T)); }

    protected static List<Transform> Children(Transform parent) { return parent.Cast<Transform>().ToList(); }

    protected static StateManager.State State { get { return StateManager.Instance.GetCurrentState(); } }

    protected static void Tap() { Program.Tap(); }

    protected static void Wait(float seconds) { Program.Wait(seconds); }

    protected static void Click(string name, int n = 1) { Assert.True(Program.Click(name, n), "no active button " + name); }

    protected static List<string> Screen() { return Program.ScreenLines(); }

    /// <summary>The newest ball in the ball root: the one at the launch point.</summary>
    protected static Transform Ball()
    {
        return UnityEngine.Object.FindObjectsOfType(typeof(BallController)).Select(b => ((BallController)b).transform).Last(t => t.parent.name == "BallRoot");
    }

    /// <summary>What the game logs while the action runs.</summary>
    protected static string Logged(Action action)
    {
        var output = Console.Out;
        var log = new StringWriter();
        Console.SetOut(log);
        try { action(); }
        finally { Console.SetOut(output); }
        return log.ToString();
    }
}
