using System;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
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
    public const string Server = "http://127.0.0.1:8765";

    /// <summary>The local web server that stands in for the two remote servers, started as the
    /// README starts it unless it is already up.</summary>
    static GameTest()
    {
        Environment.SetEnvironmentVariable("WWW_HOST", Server);
        if (ServerUp()) return;
        string root = AppContext.BaseDirectory;
        while (!File.Exists(Path.Combine(root, "Game.csproj"))) root = Path.GetDirectoryName(root);
        Process server = Process.Start("python3", "-m http.server 8765 --bind 127.0.0.1 -d " + Path.Combine(root, "stubs", "server"));
        AppDomain.CurrentDomain.ProcessExit += (s, e) => server.Kill();
        for (int i = 0; i < 50 && !ServerUp(); i++) System.Threading.Thread.Sleep(100);
    }

    static bool ServerUp()
    {
        try
        {
            new TcpClient("127.0.0.1", 8765).Dispose();
            return true;
        }
        catch (SocketException)
        {
            return false;
        }
    }

    readonly StringWriter output = new StringWriter();
    readonly TextWriter console = Console.Out;

    protected GameTest()
    {
        Environment.SetEnvironmentVariable("PLAYER_PREFS", Path.Combine(Path.GetTempPath(), "game-tests-prefs-" + Environment.ProcessId + ".txt"));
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
