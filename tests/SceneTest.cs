using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from an empty engine world with its own prefs file.
/// </summary>
public abstract class SceneTest : IDisposable
{
    readonly string prefsFile = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N") + ".txt");

    protected SceneTest()
    {
        Environment.SetEnvironmentVariable("UNITY_PLAYERPREFS_FILE", prefsFile);
        EngineHost.Reset();
        UnityEngine.Random.InitState(7);
    }

    public void Dispose()
    {
        EngineHost.Reset();
        File.Delete(prefsFile);
    }
}
