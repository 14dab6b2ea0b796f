using System;
using System.IO;
using UnityEngine;

/// <summary>
/// Starts the game: `dotnet run --project host [-- SceneName [commandFile]]` (or `--file F`); commands come from
/// the file, else standard input, one per line (see Host).
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        string scene = "Splash", file = null;
        for (int i = 0; i < args.Length; i++)
        {
            if (args[i] == "--file" && i + 1 < args.Length) file = args[++i];
            else if (scene == "Splash" && i == 0) scene = args[i];
            else file = args[i];
        }
        Host.RegisterScenes();
        EngineHost.Reset();
        EngineHost.LoadScene(scene);
        if (EngineHost.CurrentScene != scene) return 2;
        Console.WriteLine("scene " + scene + " loaded; commands: frames N, wait S, click PATH, key NAME, touch X Y, swap X1 Y1 X2 Y2, pointer down|enter|up|exit X Y [left|right], show, quit");
        using (TextReader input = file != null ? File.OpenText(file) : Console.In)
            Host.Run(input, Console.Out);
        return 0;
    }
}
