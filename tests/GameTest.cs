using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts with empty player prefs, a fixed random seed and the scenes as the start
/// program registers them, and reads what the run printed.
/// </summary>
public abstract class GameTest : IDisposable
{
    static bool registered;
    readonly StringWriter output = new StringWriter();
    readonly TextWriter console = Console.Out;

    protected GameTest()
    {
        Environment.SetEnvironmentVariable("PLAYER_PREFS", Path.Combine(Path.GetTempPath(), "game-tests-prefs.txt"));
        PlayerPrefs.DeleteAll();
        UnityEngine.Random.InitState(1);
        Time.timeScale = 1;
        AudioListener.pause = false;
        if (!registered) Scenes.Register();
        registered = true;
        Console.SetOut(output);
    }

    protected static void Open(string scene) { Engine.LoadScene(scene); }

    protected static void Type(params string[] lines)
    {
        foreach (string line in lines) Program.Run(line);
    }

    protected string Printed { get { return output.ToString(); } }

    public void Dispose() { Console.SetOut(console); }
}
