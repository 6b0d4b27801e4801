using System;
using System.IO;
using System.Net;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The game started once in this process by the example's host, as the engine stand-in is one a
/// process: a first run on a PLAYER_PREFS file of its own, with no connection.
/// </summary>
public static class InProcess
{
    public static readonly string Prefs = Path.GetTempFileName();

    static InProcess()
    {
        Environment.SetEnvironmentVariable("PLAYER_PREFS", Prefs);
#pragma warning disable SYSLIB0014
        WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:1");
#pragma warning restore SYSLIB0014
        Host.Start();
    }

    /// <summary>Runs an action of the test's, then typed commands; returns what the game printed.</summary>
    public static string Do(Action action, params string[] commands)
    {
        var output = new StringWriter();
        var console = Console.Out;
        Console.SetOut(output);
        try
        {
            action?.Invoke();
            foreach (var command in commands)
                Host.Command(command);
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }

    public static string Do(params string[] commands)
    {
        return Do(null, commands);
    }

    /// <summary>The menu as a player who has not yet played this session sees it.</summary>
    public static void Menu()
    {
        StaticData.playerData.isGamePlayed = false;
        Do(() => SceneManager.LoadScene("Menu"), "wait 0.1");
    }

    /// <summary>A round in a mode after the first run, with the car at full speed.</summary>
    public static void Round(GameMode mode)
    {
        Do(() =>
        {
            StaticData.firstRun = false;
            StaticData.playerData.currentLevel = mode;
            SceneManager.LoadScene("Game");
        }, "wait 1");
    }
}
