using System;
using System.IO;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Loads a scene through the host's builders, with a fresh engine and a data folder of its own.</summary>
public static class TestScene
{
    public static void Load(string scene, int frames = 3)
    {
        string data = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(data);
        EngineHost.Reset(data);
        Host.RegisterScenes();
        EngineHost.LoadScene(scene);
        EngineHost.Step(frames);
    }

    public static string Do(string command) { return Host.Do(command); }
}
